/*
 * Plays the end-of-level sequence once StartWinSequence sets win. The sequence is a chain of
 * states built in SetUpStateMachine, stepped in Update, and its returned actions run in order. The
 * boy and girl slide together over a darkening screen, and after a pause the teacher and four
 * bullies fade in as a row below centre. Each bully is then stamped with a pause after it, and
 * finally the win text appears and input switches to Win. The timed states share time, which is
 * set on entry and decreased while staying.
 */
using UnityEngine;
using System.Collections.Generic;

public class VictorySequenceStateMachine : MonoBehaviour {
  public TransformableSprite BoyHighFive;
  public TransformableSprite GirlHighFive;
  public GameObject WinTextPrefab;
  public TransformableSprite HighFiveEffect;

  public TransformableSprite StandingTeacherPrefab;
  public TransformableSprite SittingTeacherPrefab;
  public TransformableSprite SittingTeacherDesk;
  public TransformableSprite YellerPrefab;
  public TransformableSprite LoaferPrefab;
  public TransformableSprite WalkerPrefab;
  public TransformableSprite LookerPrefab;

  public TransformableSprite BlackScreen;

  public GameObject StampSprite;

  public AudioClip StampSound;
  public AudioClip DetentionSound;
  public AudioClip highFiveSound;

  /// <summary>
  /// This is the pause after each stamp, indexed by stamps done minus one. Its four entries match
  /// the four bullies.
  /// </summary>
  float fadeTime = 1.0f;
  float[] stampPauseTime = { 0.1f, 0.1f, 0.3f, 1.0f };
  float highFiveMoveTime = 0.5f;
  float pauseBeforeCharacterFade = 1.0f;
  float distanceBetweenCharacters = 0.5f;
  bool win;
  float time;
  int bulliesStamped;
  StateMachine stateMachine;

  private SoundController soundController;

  void Start () {
    SetUpStateMachine();

    //setup sound controller
    GameObject soundControllerObject = GameObject.Find("SoundController");
    if(soundControllerObject != null) {
      soundController = soundControllerObject.GetComponent<SoundController>();
    }
  }
  
  void Update () {
    // The state machine returns this frame's actions, and they run here in list order.
    List<System.Action> actions = stateMachine.Update();
    foreach (System.Action action in actions) {
      action();
    }
  }

  void SetUpStateMachine() {
    stateMachine = new StateMachine();
    State beforeWinState = new State();
    stateMachine.AddState(beforeWinState);
    State highFiveState = new State();
    stateMachine.AddState(highFiveState);
    State characterFadeState = new State();
    stateMachine.AddState(characterFadeState);
    State bullyFadeState = new State();
    stateMachine.AddState(bullyFadeState);
    State stampBullyState = new State();
    stateMachine.AddState(stampBullyState);
    State stampPause = new State();
    stateMachine.AddState(stampPause);
    State winTextState = new State();
    stateMachine.AddState(winTextState);

    // beforeWinState has no actions of its own and waits for StartWinSequence to set win.
    beforeWinState.Transitions.Add(new Transition(highFiveState, () => {
      return win;
    }));
    highFiveState.EnterActions.Add(() => {
      time = highFiveMoveTime;

      Vector3 posBuffer = Camera.main.transform.position;
      posBuffer.z = 0;

      TransformableSprite boy = (TransformableSprite)Instantiate(BoyHighFive, posBuffer, Quaternion.identity);
      float boyHeight = boy.GetSpriteHeight();
      // The factor is the view height (twice orthographicSize) over the measured sprite height.
      // For example, size 5 and height 2 give 5, so the sprite spans the view vertically.
      float boyScale = Camera.main.orthographicSize * 2 / boyHeight;
      boy.transform.localScale = new Vector3(boy.transform.localScale.x * boyScale, boy.transform.localScale.y * boyScale, boy.transform.localScale.z);
      float boyWidth = boy.GetSpriteWidth();
      // Width is read after scaling. The boy starts half his width left of centre and moves to
      // centre over highFiveMoveTime, while the girl mirrors him from the right.
      Vector3 boyStart = new Vector3(posBuffer.x - boyWidth / 2, posBuffer.y, posBuffer.z);
      boy.transform.position = boyStart;
      boy.SetDestination(new Vector2(posBuffer.x, posBuffer.y));
      boy.SetTransformTime(highFiveMoveTime);

      TransformableSprite girl = (TransformableSprite)Instantiate(GirlHighFive, posBuffer, Quaternion.identity);
      boyHeight = girl.GetSpriteHeight();
      boyScale = Camera.main.orthographicSize * 2 / boyHeight;
      girl.transform.localScale = new Vector3(girl.transform.localScale.x * boyScale, girl.transform.localScale.y * boyScale, girl.transform.localScale.z);
      float girlWidth = girl.GetSpriteWidth();
      Vector3 girlStart = new Vector3(posBuffer.x + girlWidth / 2, posBuffer.y, posBuffer.z);
      girl.transform.position = girlStart;
      girl.SetDestination(new Vector2(posBuffer.x, posBuffer.y));
      girl.SetTransformTime(highFiveMoveTime);

      TransformableSprite black = (TransformableSprite)Instantiate(BlackScreen, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 1.0f), Quaternion.identity);
      // The backdrop starts fully transparent and fades to opaque over the same move time.
      black.SetColor(45f/255f, 45f/255f, 45f/255f, 0);
      black.SetTargetOpacity(1.0f);
      black.SetTransformTime(highFiveMoveTime);
    });
    highFiveState.StayActions.Add(() => {
      time -= Time.deltaTime;
    });
    // This runs as the high-five state is left once time reaches zero, so the heart effect and
    // sound mark the pair meeting.
    highFiveState.ExitActions.Add(() => {
      Vector3 posBuffer = Camera.main.transform.position;
      posBuffer.z = 0;

      TransformableSprite heart = (TransformableSprite)Instantiate(HighFiveEffect, posBuffer, Quaternion.identity);
      float heartHeight = heart.GetSpriteHeight();
      float heartScale = Camera.main.orthographicSize * 2 / heartHeight;
      heart.transform.localScale = new Vector3(heart.transform.localScale.x * heartScale, heart.transform.localScale.y * heartScale, heart.transform.localScale.z);

      //play high five sound
      if(soundController != null) {
        soundController.PlaySound(highFiveSound);
      }
    });
    highFiveState.Transitions.Add(new Transition(characterFadeState, () => {
      return time <= 0;
    }));
    characterFadeState.EnterActions.Add(() => {
      time = pauseBeforeCharacterFade;
    });
    characterFadeState.StayActions.Add(() => {
      time -= Time.deltaTime;
    });
    characterFadeState.Transitions.Add(new Transition(bullyFadeState, () => {
      return time <= 0;
    }));
    // This array is shared with the stamp states. It is filled in Loafer, Yeller, Walker, Looker
    // order and read at index bulliesStamped.
    TransformableSprite[] bullies = new TransformableSprite[4];
    bullyFadeState.EnterActions.Add(() => {
      time = fadeTime;
      Vector3 camPos = Camera.main.transform.position;
      Vector3 posBuffer = new Vector3(camPos.x, camPos.y, camPos.z);
      float camHeight = Camera.main.orthographicSize * 2;
      // camPos becomes the baseline, two fifths of the view height below centre. posBuffer keeps
      // the camera position at z 0 for spawning.
      camPos.y -= 2 * camHeight / 5;
      posBuffer.z = 0;

      TransformableSprite teacher;
      TransformableSprite desk = null;

      GoalScript.TeacherType currType = GameObject.FindGameObjectWithTag("Goal").GetComponent<GoalScript>().type;
      if(currType == GoalScript.TeacherType.Standing) {
        teacher = (TransformableSprite)Instantiate(StandingTeacherPrefab, posBuffer, StandingTeacherPrefab.transform.rotation);
      } else {
        teacher = (TransformableSprite)Instantiate(SittingTeacherPrefab, posBuffer, SittingTeacherPrefab.transform.rotation);
        // A sitting teacher gets a desk, and the desk's width then sizes the row's first slot
        // instead of the teacher's.
        desk = (TransformableSprite)Instantiate(SittingTeacherDesk, posBuffer, Quaternion.identity);
        desk.SetCurrentOpacity(0.0f);
        desk.SetTargetOpacity(1.0f);
        desk.SetTransformTime(fadeTime);
      }
      teacher.SetCurrentOpacity(0.0f);
      teacher.SetTargetOpacity(1.0f);
      teacher.SetTransformTime(fadeTime);

      TransformableSprite bully1 = (TransformableSprite)Instantiate(LoaferPrefab, posBuffer, Quaternion.identity);
      bully1.SetCurrentOpacity(0.0f);
      bully1.SetTargetOpacity(1.0f);
      bully1.SetTransformTime(fadeTime);
      bullies[0] = bully1;

      TransformableSprite bully2 = (TransformableSprite)Instantiate(YellerPrefab, posBuffer, Quaternion.identity);
      bully2.SetCurrentOpacity(0.0f);
      bully2.SetTargetOpacity(1.0f);
      bully2.SetTransformTime(fadeTime);
      bullies[1] = bully2;

      TransformableSprite bully3 = (TransformableSprite)Instantiate(WalkerPrefab, posBuffer, Quaternion.identity);
      bully3.SetCurrentOpacity(0.0f);
      bully3.SetTargetOpacity(1.0f);
      bully3.SetTransformTime(fadeTime);
      bullies[2] = bully3;

      TransformableSprite bully4 = (TransformableSprite)Instantiate(LookerPrefab, posBuffer, Quaternion.identity);
      bully4.SetCurrentOpacity(0.0f);
      bully4.SetTargetOpacity(1.0f);
      bully4.SetTransformTime(fadeTime);
      bullies[3] = bully4;

      float teacherWidth;
      if(desk == null) {
        teacherWidth = teacher.GetSpriteWidth() / 2;
      } else {
        teacherWidth = desk.GetSpriteWidth() / 2;
      }
      // Row width: half the teacher or desk width, the first three bullies, half the last one and
      // the spacing, used to centre the row on the camera.
      float totalWidth = teacherWidth + bully2.GetSpriteWidth() + bully3.GetSpriteWidth() + bully1.GetSpriteWidth() + bully4.GetSpriteWidth() / 2;
      if(currType == GoalScript.TeacherType.Sitting) {
        totalWidth += distanceBetweenCharacters * 4;
      } else {
        totalWidth += distanceBetweenCharacters * 5;
      }

      // The first slot's x starts half the total width left of the camera. For example, a total of
      // 10 at camera x 0 gives -5.
      posBuffer.x = camPos.x - totalWidth / 2;
      if(currType == GoalScript.TeacherType.Sitting) {
        // Each y is the baseline plus half the sprite height, so sprites stand on the baseline.
        // The sitting teacher is then raised above the desk and shifted right by fixed fractions
        // of the sprite sizes.
        posBuffer.y = camPos.y + desk.GetSpriteHeight() / 2;
        desk.transform.position = posBuffer;
        posBuffer.y = camPos.y + desk.GetSpriteHeight() + teacher.GetSpriteHeight() / 2 - desk.GetSpriteHeight() / 6.5f;
        posBuffer.x += teacher.GetSpriteWidth() / 15;
        teacher.transform.position = posBuffer;
      } else {
        posBuffer.y = camPos.y + teacher.GetSpriteHeight() / 2;
        teacher.transform.position = posBuffer;
      }
      // This skips the teacher slot (twice its half width) plus two gaps. Each bully then advances
      // by its own width plus one gap.
      posBuffer.x += teacherWidth * 2 + distanceBetweenCharacters * 2;

      posBuffer.y = camPos.y + bully1.GetSpriteHeight() / 2;
      bully1.transform.position = posBuffer;
      posBuffer.x += bully1.GetSpriteWidth() + distanceBetweenCharacters;

      posBuffer.y = camPos.y + bully2.GetSpriteHeight() / 2;
      bully2.transform.position = posBuffer;
      posBuffer.x += bully2.GetSpriteWidth() + distanceBetweenCharacters;

      posBuffer.y = camPos.y + bully3.GetSpriteHeight() / 2;
      bully3.transform.position = posBuffer;
      posBuffer.x += bully3.GetSpriteWidth() + distanceBetweenCharacters;

      posBuffer.y = camPos.y + bully4.GetSpriteHeight() / 2;
      bully4.transform.position = posBuffer;
    });
    bullyFadeState.StayActions.Add(() => {
      time -= Time.deltaTime;
    });
    bullyFadeState.Transitions.Add(new Transition(stampBullyState, () => {
      return time <= 0;
    }));
    stampBullyState.ExitActions.Add(() => {
      // bulliesStamped is the index of the bully to stamp, and it is incremented afterwards, so
      // the next stamp targets the next bully.
      Vector3 bullyPos = bullies[bulliesStamped].transform.position;
      float bullyHeight = bullies[bulliesStamped].GetSpriteHeight();
      Vector3 stampPos = new Vector3(bullyPos.x, bullyPos.y + bullyHeight / 4, bullyPos.z);
      // The stamp sits a quarter of the bully's height above its centre, tilted about z.
      GameObject stamp = (GameObject)Instantiate(StampSprite, stampPos, Quaternion.AngleAxis(45, new Vector3(0, 0, 1)));

      if(soundController != null) {
        soundController.PlaySound(StampSound);
      }

      bulliesStamped++;
    });
    // This always-true transition leaves at once, so the exit action fires once per stamp.
    stampBullyState.Transitions.Add(new Transition(stampPause, () => {
      return true;
    }));
    stampPause.EnterActions.Add(() => {
      // bulliesStamped is at least 1 here, so the first pause reads entry 0.
      time = stampPauseTime[bulliesStamped - 1];
    });
    stampPause.StayActions.Add(() => {
      time -= Time.deltaTime;
    });
    // After the last stamp's pause, this leads to the win text. Before that, only the next
    // transition can match, and it loops back to stamp the next bully.
    stampPause.Transitions.Add(new Transition(winTextState, () => {
      return time <= 0 && bulliesStamped == bullies.Length;
    }));
    stampPause.Transitions.Add(new Transition(stampBullyState, () => {
      return time <= 0;
    }));

    winTextState.EnterActions.Add(() => {
      if(soundController != null) {
        soundController.PlaySound(DetentionSound);
      }

      Vector3 posBuffer = Camera.main.transform.position;
      posBuffer.z = 0;
      GameObject winText = (GameObject)Instantiate(WinTextPrefab, posBuffer, WinTextPrefab.transform.rotation);

      // winTextState has no transitions, so the machine stays here with input set to Win.
      PlayerInputState.SetInputState(InputState.Win);
    });
  }

  /// <summary>
  /// This only sets the flag. The high-five begins on a later Update, when beforeWinState's
  /// transition sees it.
  /// </summary>
  public void StartWinSequence() {
    win = true;
  }
}
