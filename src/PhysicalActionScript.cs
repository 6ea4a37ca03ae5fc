using UnityEngine;

public abstract class PhysicalActionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Does nothing by default; each character overrides it with its own ability.
    /// </summary>
    public virtual void PerformAction()
    {

    }
}
