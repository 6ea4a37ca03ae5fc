using System;
using UnityEngine;

/// <summary>
/// Creates a black copy behind the text as a drop shadow.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class TextMeshScript : MonoBehaviour
{

    public Vector3 ShadowOffset = new Vector3(-0.2f, -0.2f, 1.0f);

    // Use this for initialization
    void Start()
    {
        // Set text layer order
        renderer.sortingOrder = 10;

        // Make a black version, which will act as shadow
        Vector3 pos = new Vector3(
            transform.position.x + ShadowOffset.x,
            transform.position.y + ShadowOffset.y,
            transform.position.z + ShadowOffset.z);
        // The clone also carries this script, which would spawn shadows without end, so it is
        // removed below.
        GameObject shadow = (GameObject)GameObject.Instantiate(gameObject, pos, transform.rotation);
        TextMesh mesh = shadow.GetComponent<TextMesh>();

        // Make black version look like shadow on ground
        UnityEngine.Object.Destroy(mesh.gameObject.GetComponent<TextMeshScript>());
        mesh.color = new Color(0, 0, 0);
    }

}
