/*
 * Animates a popup between two anchor points. On each enable it flies from the from point to the
 * to point while growing, holds there for waitingTime, then flies back while shrinking and
 * deactivates itself; the close button skips straight to the return. Update drives the current
 * phase each frame, and SwitchState snaps position and scale to the start of a phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintsPopup : MonoBehaviour
{
  /// <summary>
  /// Set in Awake; the most recently awakened instance wins.
  /// </summary>
  public static HintsPopup Instance;

  [SerializeField] RectTransform from, to;
  [SerializeField] float speed, maxScale, waitingTime;
  public Button CloseButton;

  enum EAnimState { FadeIn = 0, Waiting, FadeOut }

  EAnimState animState;
  RectTransform myTransform;
  Vector2 myVelocity;
  float waitingTimer;

  void Awake()
  {
    Instance = this;
    myTransform = GetComponent<RectTransform>();
    CloseButton.onClick.AddListener(() => { SwitchState(EAnimState.FadeOut); });
  }

  void OnEnable()
  {
    SwitchState(EAnimState.FadeIn);
  }

  void Update()
  {
    float totalDist = Vector2.Distance(from.anchoredPosition, to.anchoredPosition);
    if (animState == EAnimState.FadeIn)
    {
      //Fade In
      float dist = Vector2.Distance(myTransform.anchoredPosition, to.anchoredPosition);
      // Scale grows with progress toward to: with totalDist 100, dist 40 and maxScale 1, scale is
      // 0.6. It uses the position from before this frame's move.
      float scale = (1f - dist / totalDist) * maxScale;
      myTransform.anchoredPosition = Vector2.SmoothDamp(myTransform.anchoredPosition, to.anchoredPosition, ref myVelocity, speed, 65535f, Time.deltaTime);
      myTransform.localScale = new Vector3(scale, scale, scale);
      // SmoothDamp only approaches the target, so being within 2 units counts as arrived.
      if (dist < 2.0f)
      {
        SwitchState(EAnimState.Waiting);
      }
    }
    else if (animState == EAnimState.FadeOut)
    {
      //Fade Out
      float dist = Vector2.Distance(myTransform.anchoredPosition, from.anchoredPosition);
      float scale = (dist / totalDist) * maxScale;
      myTransform.anchoredPosition = Vector2.SmoothDamp(myTransform.anchoredPosition, from.anchoredPosition, ref myVelocity, speed, 65535f, Time.deltaTime);
      myTransform.localScale = new Vector3(scale, scale, scale);
      if (dist < 2.0f)
      {
        // Deactivating ends the cycle; the next OnEnable restarts at FadeIn.
        gameObject.SetActive(false);
      }
    }
    else if (animState == EAnimState.Waiting)
    {
      waitingTimer -= Time.deltaTime;
      if (waitingTimer < 0)
      {
        SwitchState(EAnimState.FadeOut);
      }
    }
  }

  void SwitchState(EAnimState state)
  {
    if (state == EAnimState.FadeIn)
    {
      myTransform.anchoredPosition = from.anchoredPosition;
      myTransform.localScale = Vector3.zero;
    }
    else if (state == EAnimState.FadeOut || state == EAnimState.Waiting)
    {
      myTransform.anchoredPosition = to.anchoredPosition;
      myTransform.localScale = new Vector3(maxScale, maxScale, maxScale);
      if (state == EAnimState.Waiting)
      {
        waitingTimer = waitingTime;
      }
    }
    myTransform.gameObject.SetActive(true);
    animState = state;
  }

}
