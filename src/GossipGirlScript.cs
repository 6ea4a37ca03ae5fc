/*
 * Shows a speech bubble when a Boy- or Girl-layer collider overlaps this object. A four-state
 * machine in Update grows the bubble to scaledRatio of its size over timeToScale, shrinks it back
 * over the same time, and then shows the cached text and the optional button for timeToDisplayText
 * seconds. A player who stays inside keeps the text up.
 */
using UnityEngine;

public class GossipGirlScript : MonoBehaviour {
  enum BubbleState {
    HasNotScaled,
    ScalingUp,
    ScalingDown,
    HasScaled
  }

  //the height and width of the bubble are multiplied by this
  public float scaledRatio =  1.5f;
  public float timeToScale = 0.25f;
  public float timeToDisplayText = 5.0f;

  public TextMesh speech;
  public SpriteRenderer sprite;
  public SpriteRenderer button;
  public bool isTalking;

  string text;
  float textTime;
  bool buttonEnabled;

  float scalingTime;
  Vector2 bubbleDefaultScale;
  Vector2 scaledDistance;
  BubbleState bubbleState;

  void Start () {
    text = speech.text;
    // The authored text is cached and cleared, so it appears only after the bubble animation.
    speech.text = string.Empty;
    isTalking = false;
    sprite.enabled = false;

    if(button == null) {
      buttonEnabled = false;
    } else {
      buttonEnabled = true;
      button.enabled = false;
    }

    bubbleState = BubbleState.HasNotScaled;
    bubbleDefaultScale = sprite.gameObject.transform.localScale;
    // This is the extra size at full scale. For example, a 2 x 1 default with ratio 1.5 gives 1 x
    // 0.5.
    scaledDistance = new Vector2(bubbleDefaultScale.x * scaledRatio - bubbleDefaultScale.x,
                                 bubbleDefaultScale.y * scaledRatio - bubbleDefaultScale.y);
  }

  void Update () {
    switch (bubbleState) {
    case BubbleState.HasNotScaled:
      if(CheckForPlayers()) {
        scalingTime = 0.0f;
        sprite.enabled = true;
        bubbleState = BubbleState.ScalingUp;
      }
      break;
    case BubbleState.ScalingUp:
      if(scalingTime < timeToScale) {
        scalingTime += Time.deltaTime;
        // Clamping makes the last growing frame land exactly on full scale before shrinking
        // starts.
        if(scalingTime > timeToScale) {
          scalingTime = timeToScale;
        }
        ScaleUpBubble();
      } else {
        bubbleState = BubbleState.ScalingDown;
      }
      break;
    case BubbleState.ScalingDown:
      if(scalingTime > 0.0f) {
        scalingTime -= Time.deltaTime;
        if(scalingTime < 0.0f) {
          scalingTime = 0.0f;
        }
        ScaleDownBubble();
      } else {
        EnableText();
        bubbleState = BubbleState.HasScaled;
      }
      break;
    case BubbleState.HasScaled:
      // EnableText resets textTime on every frame a player is inside, so the text only times out
      // after they leave.
      if(CheckForPlayers()) {
        EnableText();
      }
      if(textTime > 0.0f) {
        textTime -= Time.deltaTime;
      } else {
        speech.text = string.Empty;
        isTalking = false;
        sprite.enabled = false;
        if(buttonEnabled) {
          button.enabled = false;
        }
        bubbleState = BubbleState.HasNotScaled;
      }
      break;
    default:
      break;
    }
  }

  bool CheckForPlayers() {
    Collider2D[] collidersInside = BasicCollisionsScript.CheckCollisionsInside(gameObject);
    foreach (Collider2D other in collidersInside) {
      LayerMask layer = other.gameObject.layer;
      if(layer == LayerMask.NameToLayer("Boy") || layer == LayerMask.NameToLayer("Girl")) {
        return true;
      }
    }
    return false;
  }

  void EnableText() {
    speech.text = text;
    textTime = timeToDisplayText;
    isTalking = true;
    if(buttonEnabled) {
      button.enabled = true;
    }
  }

  void ScaleUpBubble() {
    // ratio runs from 0 to 1 with scalingTime. With timeToScale 0.25 and scalingTime 0.125, the
    // bubble is the default plus half the extra size.
    float ratio = scalingTime / timeToScale;
    sprite.gameObject.transform.localScale = new Vector2(bubbleDefaultScale.x + ratio * scaledDistance.x,
                                                         bubbleDefaultScale.y + ratio * scaledDistance.y);
  }

  void ScaleDownBubble() {
    // scalingTime now counts down, so ratio rises from 0 to 1 and removes the extra size, ending
    // at the default scale.
    float ratio = 1 - (scalingTime / timeToScale);
    sprite.gameObject.transform.localScale = new Vector2(bubbleDefaultScale.x * scaledRatio - ratio * scaledDistance.x,
                                                         bubbleDefaultScale.y * scaledRatio - ratio * scaledDistance.y);
  }
}
