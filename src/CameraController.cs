/*
 * Runs the camera intro with a three-state machine: it shows the goal for waitTime seconds, then
 * pans and resizes to the players over panToKidsTime seconds, then follows the players every
 * frame. PanToPointCamera and SizeChangeCamera animate the camera only while they are enabled, and
 * each state switches them on or off. FreezeCamera and UnFreezeCamera pause following and the two
 * animating components.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(PanToPointCamera))]
[RequireComponent(typeof(SizeChangeCamera))]
public class CameraController : MonoBehaviour
{
    public event Action StartCameraIntro;
    public event Action EndCameraIntro;

    public float waitTime = 2.0f;
    public float panToKidsTime = 1.5f;


    public bool frozen = false;
    public bool PanCameraEnabled;
    public bool SizeCameraEnabled;

    private PanToPointCamera PanCamera { get; set; }
    private SizeChangeCamera SizeCamera { get; set; }
    private FollowCamera followCalculator { get; set; }

    private StateMachine stateMachine { get; set; }

    /// <summary>
    /// Countdown shared by the overview and transition states; each state's enter action reloads it
    /// and its stay action subtracts frame time.
    /// </summary>
    private float time;
    // Use this for initialization
    void Start()
    {
        PanCamera = GetComponent<PanToPointCamera>();
        SizeCamera = GetComponent<SizeChangeCamera>();
        PanCamera.enabled = false;
        SizeCamera.enabled = false;
        followCalculator = new FollowCamera();

        // A no-op handler keeps each event non-null, so invoking it in the state actions does not
        // throw when nothing has subscribed.
        StartCameraIntro += delegate { return; };
        EndCameraIntro += delegate { return; };
        SetUpStateMachine();
    }

    private void SetUpStateMachine()
    {
        stateMachine = new StateMachine();

        State overallViewState = new State();
        stateMachine.AddState(overallViewState);

        State transitionState = new State();
        stateMachine.AddState(transitionState);

        State cameraFollowingState = new State();
        stateMachine.AddState(cameraFollowingState);

        overallViewState.EnterActions.Add(delegate
        {
            StartCameraIntro();
            PanCamera.enabled = false;
            SizeCamera.enabled = false;
            // The goal view is applied at once rather than animated, so the intro opens on the
            // goal.
            FocusCamera calc = new FocusCamera(GameObject.FindGameObjectWithTag("Goal"));
            CameraInformation info = calc.CalculateCameraInformation();
            camera.transform.position = new Vector3(info.position.x, info.position.y, camera.transform.position.z);
            camera.orthographicSize = info.size;
            time = waitTime;
        });

        overallViewState.StayActions.Add(delegate
        {
            time -= Time.deltaTime;
        });

        overallViewState.Transitions.Add(new Transition(transitionState, delegate { return time <= 0.0f; }));

        transitionState.EnterActions.Add(delegate
        {
            // The follow target is computed only once, on entry, so any player movement during the
            // pan is picked up by the following state.
            CameraInformation endInfo = followCalculator.CalculateCameraInformation();
            time = panToKidsTime;
            PanCamera.destination = endInfo.position;
            SizeCamera.targetSize = endInfo.size;
            // Both components get the same duration so the pan and the resize finish together as
            // the timer that ends this state runs out.
            PanCamera.travelTime = time;
            SizeCamera.changeTime = time;
            PanCamera.enabled = true;
            SizeCamera.enabled = true;
        });

        transitionState.StayActions.Add(delegate
        {
            time -= Time.deltaTime;
        });

        transitionState.Transitions.Add(new Transition(cameraFollowingState, delegate { return time <= 0.0f; }));

        cameraFollowingState.EnterActions.Add(delegate
        {
            EndCameraIntro();
            // Switched off so they do not fight the following state, which sets position and size
            // directly every frame.
            PanCamera.enabled = false;
            SizeCamera.enabled = false;
        });

        cameraFollowingState.StayActions.Add(delegate
        {
            if (!frozen)
            {
                CameraInformation info = followCalculator.CalculateCameraInformation();
                camera.transform.position = new Vector3(info.position.x, info.position.y, camera.transform.position.z);
                camera.orthographicSize = info.size;
            }
        });
    }

   

	// Update is called once per frame
	void Update () {

        // Actions returned by the state machine are run here, in list order.
        List<Action> actions = stateMachine.Update();
        foreach(Action a in actions)
        {
            a();
        }

    }

    public void FreezeCamera()
    {
        frozen = true;
        // The enabled flags are saved in the public fields for UnFreezeCamera to restore. Call the
        // two as a pair, because a second freeze would save flags that are already false.
        PanCameraEnabled = PanCamera.enabled;
        SizeCameraEnabled = SizeCamera.enabled;

        PanCamera.enabled = false;
        SizeCamera.enabled = false;
    }

    public void UnFreezeCamera()
    {
        frozen = false;
        PanCamera.enabled = PanCameraEnabled;
        SizeCamera.enabled = SizeCameraEnabled;
    }

}
