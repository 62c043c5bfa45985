/*
 * Runs the spot-the-difference gameplay screen. SetLevel loads a level's two images, its stars and
 * its circle sprites, then starts the level. Taps that land on an image count as misses: they
 * spawn markers, shake the canvas and raise a tap cooldown that Update drains each frame. Hints
 * are highlighter objects placed at a difference pair's anchored positions; they pulse every frame
 * until HideHints removes them. When Level.OnSucceed reports the level at the per-level star
 * maximum, the nested LevelFinishedGUI slides in a summary panel and plays its star sequence. The
 * static Instance, set on initialization, is how that popup reaches this screen's settings, sounds
 * and OnBack.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;
using System.Collections;
using MovementEffects;

using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// View responsible for managing the level gameplay screen and its components.
/// </summary>
public class LevelScreen : View, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Summary popup for a completed level. The view calls its Init from OnInitialze, OnEnabled and
    /// OnDisabled from the matching view hooks, and OnDeinitialize from OnDeinitialze.
    /// </summary>
    [Serializable]
    public class LevelFinishedGUI
    {
        public Image[] m_Stars;
        public Text m_TotalProgress;
        public Button m_NextLevelButton;
        public Image m_LevelFinished;

        /// <summary>
        /// The panel's anchored position as recorded on enable. OnDisabled uses it to undo the
        /// slide-in offset applied by OnFinishedLevel.
        /// </summary>
        private Vector2 m_DefaultFinishPanelPos;

        public void Init()
        {
            // Instance must already be set, which OnInitialze does before calling Init. The
            // next-level button leaves the screen through the same OnBack as the back action.
            m_NextLevelButton.onClick.AddListener(Instance.OnBack);
        }

        public void OnEnabled()
        {
            // Deactivate this element by default.
            m_LevelFinished.gameObject.SetActive(false);
            // This is re-read on every enable, so it must be the resting position; OnDisabled
            // restores that position before the next enable reads it.
            m_DefaultFinishPanelPos = m_LevelFinished.rectTransform.anchoredPosition;
        }

        public void OnDisabled()
        {
            // Reset the level finished panel position to its default.
            m_LevelFinished.rectTransform.anchoredPosition = m_DefaultFinishPanelPos;

            // Reset the level finished stars.
            foreach (var star in m_Stars)
            {
                // Child 0 of each star is the lit overlay that AnimateStars turns on. Hiding it,
                // the shine animator and the star itself returns every star to its unlit, hidden
                // state for the next finish.
                star.transform.GetChild(0).gameObject.SetActive(false);
                star.GetComponent<DynamicMaterialAnimator>().enabled = false;
                star.gameObject.SetActive(false);
            }
        }

        public void OnDeinitialize()
        {
            m_NextLevelButton.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Display the level finish screen and play the stars animation.
        /// </summary>
        /// <param name="gainedStars">Whether new stars were gained this session.</param>
        public void OnFinishedLevel(bool gainedStars)
        {
            Vector2 finishScreenPos = m_LevelFinished.rectTransform.anchoredPosition;
            int totalStars = SpotIt.GetTotalStars();
            // When stars were gained, the label first shows the total as it stood before this
            // level's stars; e.g. a total of 30 with 3 per level shows 27/max, and AnimateStars
            // then counts it back up.
            int maxStars = SpotIt.GetLevelCount() * SpotIt.MAX_STARS_PER_LEVEL;

            // Set the level progress based on the data.
            m_TotalProgress.text = string.Format("{0}/{1}", totalStars - (gainedStars ? SpotIt.MAX_STARS_PER_LEVEL : 0), maxStars);

            // Only x is replaced, so the panel tweens horizontally to m_LevelFinishedOffset and
            // keeps its y.
            finishScreenPos.x = Instance.m_LevelFinishedOffset;

            m_LevelFinished.gameObject.SetActive(true);
            // The bounce tween runs for m_LevelFinishedAnimTime seconds, and the star sequence
            // starts only when it completes.
            m_LevelFinished.rectTransform.DOAnchorPos(finishScreenPos, Instance.m_LevelFinishedAnimTime).SetEase(Ease.OutBounce).OnComplete(() =>
            {
                AnimateStars(gainedStars);
            });
        }

        /// <summary>
        /// Play the animations for each star and if any stars 
        /// were gained through the session - then apply them now.
        /// </summary>
        /// <param name="gainedStars">Whether new stars were gained this session.</param>
        private void AnimateStars(bool gainedStars)
        {
            // Totals are re-read after the slide-in, so the final label matches the saved total at
            // that moment.
            int targetStars = SpotIt.GetTotalStars();
            int maxStars = SpotIt.GetLevelCount() * SpotIt.MAX_STARS_PER_LEVEL;

            m_Stars[0].gameObject.SetActive(true);
            // The stars play as a chain, so m_Stars needs at least three entries. Each star pulses
            // to 1.5x and back over two 0.3 s yoyo loops, so the three take about 1.8 s. Each
            // completion callback lights its star, plays a random success sound and starts the
            // next star. When stars were gained, the label steps to total-2, total-1 and then
            // total; otherwise it keeps the text set by OnFinishedLevel.
            m_Stars[0].transform.DOScale(1.5f, 0.3f).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
                if (gainedStars)
                    m_TotalProgress.text = string.Format("{0}/{1}", targetStars - 2, maxStars);

                Instance.Frontend.PlayOneShot(Instance.m_SuccessSounds[UnityEngine.Random.Range(0, Instance.m_SuccessSounds.Length)]);
                m_Stars[0].transform.GetChild(0).gameObject.SetActive(true);
                m_Stars[0].GetComponent<DynamicMaterialAnimator>().enabled = true;
                m_Stars[1].gameObject.SetActive(true);
                m_Stars[1].transform.DOScale(1.5f, 0.3f).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                {
                    if (gainedStars)
                        m_TotalProgress.text = string.Format("{0}/{1}", targetStars - 1, maxStars);

                    Instance.Frontend.PlayOneShot(Instance.m_SuccessSounds[UnityEngine.Random.Range(0, Instance.m_SuccessSounds.Length)]);
                    m_Stars[1].transform.GetChild(0).gameObject.SetActive(true);
                    m_Stars[1].GetComponent<DynamicMaterialAnimator>().enabled = true;
                    m_Stars[2].gameObject.SetActive(true);
                    m_Stars[2].transform.DOScale(1.5f, 0.3f).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                    {
                        if (gainedStars)
                            m_TotalProgress.text = string.Format("{0}/{1}", targetStars, maxStars);

                        Instance.Frontend.PlayOneShot(Instance.m_SuccessSounds[UnityEngine.Random.Range(0, Instance.m_SuccessSounds.Length)]);
                        m_Stars[2].transform.GetChild(0).gameObject.SetActive(true);
                        m_Stars[2].GetComponent<DynamicMaterialAnimator>().enabled = true;
                    });
                });
            });
        }
    }

    /// <summary>
    /// Sprite set and timing for the circle animation. RandomizeCircleSprites picks one of these
    /// per difference pair and passes all three fields to each SpriteSheet in that pair.
    /// </summary>
    [Serializable]
    public class CCircleConfigs //This class contains a bunch of configurations for the _CCircle sprite animation.
    {
        public Sprite[] m_Sprites; //The actual sprites in the animation.
        public int _Fps = 25; //Animation speed (FPS) in seconds. (0.04f x _Fps).
        public float rotOffsetRange = 30.0f; //Rotation offset jitter modifier for by-hand placed _CCircles.
    }

    /// <summary>
    /// Raised on every reveal press while the level is unfinished, before any hint is used.
    /// </summary>
    public static Action OnRevealButtonClicked;

    [SerializeField]
    private GameObject m_TopBarGo;

    [SerializeField]
    private Image m_LeftImage;

    [SerializeField]
    private Image m_RightImage;

    [SerializeField]
    private Button m_RevealButton;

    [SerializeField]
    private SoundButton m_SoundButton;

    [SerializeField]
    private GameObject m_MissClickPrefab;

    [SerializeField]
    private Text m_HintsAmountText;

    [SerializeField]
    private GameObject m_HighlighterPrefab;

    [SerializeField]
    private LevelFinishedGUI m_FinishedPopup;

    public PlayerProgressStars m_LevelProgress;

    public GameObject m_HintsPopupGo;

    [Header("Animations")]
    [SerializeField]
    private float m_LevelFinishedOffset = 480.0f;

    [SerializeField]
    private float m_LevelFinishedAnimTime = 1.0f;

    [SerializeField]
    private float m_HintsHighlightMaxScale = 1.2f;

    [SerializeField]
    private float m_HintsHighlightAnimSpeed = 0.4f;

    public List<CCircleConfigs> cCircles = new List<CCircleConfigs>();

    [Header("Sounds")]
    [SerializeField]
    private AudioClip[] m_SuccessSounds;

    [SerializeField]
    private AudioClip m_WrongClikSound;

    /// <summary>
    /// Assigned in OnInitialze, so the most recently initialized LevelScreen is the one referenced.
    /// </summary>
    public static LevelScreen Instance;

    private Level m_CurrnetLevel;
    /// <summary>
    /// Highlighter objects for hinted pairs, two per HintAt call, matched to differences only by
    /// anchored position.
    /// </summary>
    private List<RectTransform> M_HintsHighlights = new List<RectTransform>();

    /// <summary>
    /// Seconds of input lockout. Misses add to it, UpdateShaker drains it each frame, and
    /// IsInputAvailable allows taps only when it is back at exactly zero.
    /// </summary>
    private float m_TapCooldown = 0.0f;

    private bool m_Shaking = false;
    /// <summary>
    /// A single grow/shrink direction shared by every highlight in M_HintsHighlights.
    /// </summary>
    private bool m_Highlights_Fade = false;
    /// <summary>
    /// Set once the level reaches the star maximum. It blocks OnReveal until OnEnabled clears it.
    /// </summary>
    private bool m_Finished = false;

    /// <summary>
    /// Counts OnSucceed events in this session, not stars gained; OnBack logs analytics only when
    /// it is positive.
    /// </summary>
    private int m_SessionStars = 0;

    protected override void OnInitialze()
    {
        // Initialize static instance.
        Instance = this;

        // Intiaize all GUI elements.
        m_FinishedPopup.Init();

        // Add button events.
        m_RevealButton.onClick.AddListener(OnReveal);
        // Clicking either image directly counts as a miss on that image.
        m_LeftImage.GetComponent<Button>().onClick.AddListener(() => { OnMissClick(m_LeftImage); });
        m_RightImage.GetComponent<Button>().onClick.AddListener(() => { OnMissClick(m_RightImage); });

        // Intialize buttons.
        m_SoundButton.Initialize(Frontend);
    }

    protected override void OnEnabled()
    {
        // Initialize popups.
        m_FinishedPopup.OnEnabled();

        // Refresh the sound button to make sure it is enabled or disabled as it should.
        m_SoundButton.Refresh();

        // Reset screen variables.
        m_Finished = false;
        m_SessionStars = 0;

        // Subscribe for events.
        Level.OnSucceed += OnLevelSucceed;

        // Turn on top bar.   
        m_TopBarGo.SetActive(true);
    }

    protected override void Update()
    {
        base.Update();
        UpdateHighlights();
        UpdateShaker();
    }

    protected override void OnDisabled()
    {
        // Finish the current level in case it is not finished already.
        if (m_CurrnetLevel != null)
            m_CurrnetLevel.FinishLevel();

        // DeInitialize popups.
        m_FinishedPopup.OnDisabled();

        // Unsubscribe from events.
        Level.OnSucceed -= OnLevelSucceed;

        // Turn off top bar.   
        m_TopBarGo.SetActive(false);
    }

    protected override void OnDeinitialze()
    {
        // Remove button callbacks.
        m_RevealButton.onClick.RemoveAllListeners();
        m_SoundButton.Deinitialize();

        // DeInitialize all GUI elements.
        m_FinishedPopup.OnDeinitialize();
    }

    public override void OnBack()
    {
        base.OnBack();

        // Close this view and show the selection.
        Frontend.CloseView(GetType());

        // Log analytics if any stars were gathered during that session.
        if (m_SessionStars > 0)
            AnalyticsManager.LogEvent("V3_Funnel_" + m_CurrnetLevel.Stars, SpotIt.GetFunnel(m_CurrnetLevel.Stars).ToString());
        // Runs on every exit, whether or not any stars were earned this session.
        SpotIt.AddSessionProgress(-1);
    }

    #region Event Management
    /// <summary>
    /// Any pointer release on this screen's own object plays the wrong-click sound.
    /// </summary>
    void IPointerUpHandler.OnPointerUp(PointerEventData pointerEventData)
    {
        Frontend.PlayOneShot(m_WrongClikSound);
    }

    /// <summary>
    /// Left empty but still implemented, because Unity's EventSystem delivers OnPointerUp only to
    /// objects that also handle OnPointerDown.
    /// </summary>
    void IPointerDownHandler.OnPointerDown(PointerEventData pointerEventData)
    {

    }
    #endregion

    #region Interface

    /// <summary>
    /// Hints are found by comparing anchored positions with the pair's two difference images, so a
    /// hint at either side is destroyed.
    /// </summary>
    public void HideHints(DifferencePair pair)
    {
        RectTransform leftDiff = pair.transform.Find("DiferenceImageLeft").GetComponent<RectTransform>();
        RectTransform rightDiff = pair.transform.Find("DiferenceImageRight").GetComponent<RectTransform>();
        List<RectTransform> hintsPendingForDelete = new List<RectTransform>();

        // Iterate all current hints.
        foreach (RectTransform hintPair in M_HintsHighlights)
        {
            // If the difference pair matches on of the hints - we need to destroy the hints.
            if (hintPair.anchoredPosition == leftDiff.anchoredPosition || hintPair.anchoredPosition == rightDiff.anchoredPosition)
            {
                // Destroy takes effect only at frame end, and the list cannot change during
                // foreach. Matches are therefore collected and removed afterwards; the Contains
                // check keeps each one only once.
                Destroy(hintPair.gameObject);
                if (!hintsPendingForDelete.Contains(hintPair))
                    hintsPendingForDelete.Add(hintPair);
            }
        }

        // Remove hints pending for delete from the hint highlights list.
        foreach (RectTransform hintPair in hintsPendingForDelete)
        {
            M_HintsHighlights.Remove(hintPair);
        }
    }

    public bool IsPairHinted(DifferencePair pair)
    {
        RectTransform leftDiff = pair.transform.Find("DiferenceImageLeft").GetComponent<RectTransform>();
        RectTransform rightDiff = pair.transform.Find("DiferenceImageRight").GetComponent<RectTransform>();

        // True if any highlight sits at either of the pair's positions; an empty list gives false.
        return M_HintsHighlights.Exists(h => h.anchoredPosition == leftDiff.anchoredPosition || h.anchoredPosition == rightDiff.anchoredPosition);
    }

    public void HintAt(DifferencePair pair)
    {
        RectTransform leftDiff = pair.transform.Find("DiferenceImageLeft").GetComponent<RectTransform>();
        RectTransform rightDiff = pair.transform.Find("DiferenceImageRight").GetComponent<RectTransform>();

        // Both highlights are parented to this screen and start at zero scale. The first
        // UpdateHighlights pass clamps them up to 1, after which they pulse.
        RectTransform leftHighlight = Instantiate(m_HighlighterPrefab, transform).GetComponent<RectTransform>();
        RectTransform rightHighlight = Instantiate(m_HighlighterPrefab, transform).GetComponent<RectTransform>();

        leftHighlight.anchoredPosition = leftDiff.anchoredPosition;
        rightHighlight.anchoredPosition = rightDiff.anchoredPosition;

        leftHighlight.localScale = Vector3.zero;
        rightHighlight.localScale = Vector3.zero;

        M_HintsHighlights.Add(leftHighlight);
        M_HintsHighlights.Add(rightHighlight);
    }

    public void UpdateHintsLabel(int amount)
    {
        // The counter's parent badge is hidden when amount is zero or negative, but the text is
        // still updated.
        m_HintsAmountText.transform.parent.gameObject.SetActive(amount > 0);
        m_HintsAmountText.text = string.Format("{0}", amount);
    }

    /// <summary>
    /// Images and the star display are set from the level data and circle sprites are randomized;
    /// only then is the level started.
    /// </summary>
    public void SetLevel(int index)
    {
        m_CurrnetLevel = SpotIt.GetLevel(index);
        m_LeftImage.sprite = m_CurrnetLevel.Left;
        m_RightImage.sprite = m_CurrnetLevel.Right;

        m_LevelProgress.SetStars(m_CurrnetLevel.Stars);

        RandomizeCircleSprites(m_CurrnetLevel);

        m_CurrnetLevel.StartLevel();
    }

    public string GetLevelID()
    {
        return m_CurrnetLevel.ID;
    }
    #endregion

    #region Game Logic
    public bool IsInputAvailable(Vector3 position)
    {
        // Input is open only at exactly zero cooldown. UpdateShaker reaches that value because it
        // clamps at 0.
        bool available = (m_TapCooldown == 0.0f) ? true : false;

        // A blocked tap counts as a miss on an image chosen by the sign of x: positive picks the
        // right image, zero or negative the left.
        if (!available)
            OnMissClick(position.x > 0.0f ? m_RightImage : m_LeftImage /* get image by position */);

        return available;
    }

    public void ResetTapCooldown()
    {
        m_TapCooldown = 0.0f;
    }

    private void RandomizeCircleSprites(Level lvl)
    {
        // Passing true includes inactive children, so hidden pairs and sprite sheets are
        // configured too.
        DifferencePair[] pairs = lvl.gameObject.GetComponentsInChildren<DifferencePair>(true);

        foreach (DifferencePair pair in pairs)
        {
            SpriteSheet[] spriteSheets = pair.gameObject.GetComponentsInChildren<SpriteSheet>(true);
            // One config is drawn per pair, so both sides of a pair animate with the same sprites
            // and timing.
            CCircleConfigs configToUse = cCircles[UnityEngine.Random.Range(0, cCircles.Count)];
            foreach (SpriteSheet spriteSheet in spriteSheets)
                spriteSheet.SetSettings(configToUse.m_Sprites, configToUse._Fps, configToUse.rotOffsetRange);
        }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Markers and the sound appear only when no cooldown is running. A miss during cooldown still
    /// shakes the canvas and extends the lockout.
    /// </summary>
    private void OnMissClick(Image img)
    {
        if (m_TapCooldown == 0.0f)
        {
            GameObject miss_1 = Instantiate(m_MissClickPrefab, transform);
            miss_1.transform.position = GetMousePositionInScene();
            miss_1.GetComponent<ParticleSystem>().Emit(1);

            GameObject miss_2 = Instantiate(m_MissClickPrefab, transform);
            // The second marker mirrors the tap onto the other image. For an image left of x=0 it
            // is shifted right by the image width times the canvas scale; otherwise it is shifted
            // left by the same amount.
            miss_2.transform.position = GetMousePositionInScene() + (img.transform.position.x < 0.0f ? (new Vector3(img.rectTransform.sizeDelta.x * CanvasScalerCustom.Instance._CanvasScaleX, 0, 0)) : new Vector3(-img.rectTransform.sizeDelta.x * CanvasScalerCustom.Instance._CanvasScaleX, 0, 0));
            miss_2.GetComponent<ParticleSystem>().Emit(1);

            // Play missclick sound.
            Frontend.PlayOneShot(m_WrongClikSound);
        }

        // The shake strength is the cooldown before this miss adds to it, so a first miss at zero
        // starts a shake with no iterations.
        if (!m_Shaking) StartCoroutine(ShakeImage(img, m_TapCooldown));

        // Each miss adds one tap interval, capped at three intervals; e.g. with
        // MAX_TAPS_PER_SECOND at 4 that is 0.25 s per miss, up to 0.75 s.
        m_TapCooldown = Mathf.Min(m_TapCooldown + 1.0f / SpotIt.MAX_TAPS_PER_SECOND, 1.0f / SpotIt.MAX_TAPS_PER_SECOND * 3.0f);
    }

    private Vector3 GetMousePositionInScene()
    {
        // z is forced to 0 so the markers sit in the canvas plane whatever the camera depth.
        Vector3 point = UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        return new Vector3(point.x, point.y, 0);
    }

    private void UpdateHighlights()
    {
        foreach (RectTransform highlight in M_HintsHighlights)
        {
            // A highlight at or above the max flips the shared flag to shrinking, and one at or
            // below 1 flips it to growing. The scale is then clamped to [1,
            // m_HintsHighlightMaxScale], so a new highlight at zero jumps straight to 1.
            if (highlight.localScale.x >= m_HintsHighlightMaxScale) m_Highlights_Fade = true;
            if (highlight.localScale.x <= 1.0f) m_Highlights_Fade = false;

            float delta = Time.deltaTime * m_HintsHighlightAnimSpeed * (m_Highlights_Fade == false ? 1.0f : -1.0f);
            float scale = Mathf.Min(m_HintsHighlightMaxScale, Mathf.Max(1, highlight.localScale.x + delta));
            highlight.localScale = new Vector3(scale, scale, scale);
        }
    }

    private void UpdateShaker()
    {
        // Clamped so the cooldown lands exactly on zero rather than going negative.
        if (m_TapCooldown > 0.0f)
            m_TapCooldown = Mathf.Max(0.0f, m_TapCooldown - Time.deltaTime);
    }

    /// <summary>
    /// Shakes the whole canvas transform rather than the passed image. m_Shaking keeps only one
    /// shake running at a time.
    /// </summary>
    private IEnumerator ShakeImage(Image img, float strength)
    {
        m_Shaking = true;

        Transform target = CanvasScalerCustom.Instance._Canvas.transform;
        // Steps scale with strength and target frame rate. For example, 60 fps and 0.5 s give 30
        // steps, a position jitter of ±7.5 on x and ±0.9375 on y and z, and a rotation jitter of
        // ±0.15 degrees.
        int itterations = Mathf.FloorToInt(Application.targetFrameRate * strength);
        float posOffset = itterations / 4.0f;
        float rotOffset = itterations / 200.0f;
        Vector3 defaultPos = target.transform.position;

        for (int i = itterations; i > 0; i--)
        {
            // Speed depends only on the step count, so stronger shakes also move faster; for 30
            // steps it is 310 per second, further scaled by the canvas scale for position.
            float moveSpeed = 10.0f + (10.0f * itterations);

            Vector3 desiredPos = defaultPos + new Vector3(UnityEngine.Random.Range(-posOffset, posOffset), UnityEngine.Random.Range(-posOffset / 8, posOffset / 8), UnityEngine.Random.Range(-posOffset / 8, posOffset / 8));
            // (0,0,0,-1) is a no-rotation quaternion; only the z angle is then set, randomized
            // around the current z.
            Quaternion desiredRot = new Quaternion(0, 0, 0, -1);
            desiredRot.eulerAngles = new Vector3(0, 0, target.rotation.eulerAngles.z + UnityEngine.Random.Range(-rotOffset, rotOffset));

            // The last step targets the resting position and rotation instead of a random offset.
            if (i == 1)
            {
                desiredPos = defaultPos;
                desiredRot = new Quaternion(0, 0, 0, -1);
            }

            // Each step advances frame by frame until both position and z angle are within 0.1 of
            // the goal.
            while ((Vector3.Distance(target.position, desiredPos) > 0.1f) || ((Mathf.Abs(target.rotation.eulerAngles.z - desiredRot.eulerAngles.z) > 0.1)))
            {
                target.position = (Vector3.MoveTowards(target.position, desiredPos, moveSpeed * Time.deltaTime * CanvasScalerCustom.Instance._CanvasScaleX));
                target.rotation = Quaternion.RotateTowards(target.rotation, desiredRot, moveSpeed * Time.deltaTime);
                yield return null;
            }

            // Because the loop stops within 0.1 of the goal, the final step snaps exactly to the
            // rest pose.
            if (i == 1)
            {
                target.position = defaultPos;
                target.rotation = new Quaternion(0, 0, 0, -1);
            }
        }

        m_Shaking = false;
    }
    #endregion

    /// <summary>
    /// starsGained above zero tells the popup to count the total label up during its star
    /// animation.
    /// </summary>
    private void OnLevelSucceed(string ID, int starsGained)
    {
        // Update session stars.
        m_SessionStars++;

        // The summary appears only once the level's saved stars reach the per-level maximum;
        // earlier successes only add to the session count.
        if (m_CurrnetLevel.Stars == SpotIt.MAX_STARS_PER_LEVEL)
        {
            // Finish this level.
            m_Finished = true;

            // Show the level summary.
            m_FinishedPopup.OnFinishedLevel(starsGained > 0);

            // Ensure enough success sounds were defined.
            if (m_SuccessSounds.Length == 0)
                return;

            // Play success sound.
            int index = UnityEngine.Random.Range(0, m_SuccessSounds.Length);
            Frontend.PlayOneShot(m_SuccessSounds[index]);
        }
    }

    /// <summary>
    /// Does nothing once the level is finished. Otherwise it spends a free hint if one is
    /// available, or else requests a rewarded video.
    /// </summary>
    private void OnReveal()
    {
        // Don't allow usage of hint after the level has been succeeded.
        if (m_Finished)
            return;

        // Call On RevealButtonClicked.
        if (OnRevealButtonClicked != null)
            OnRevealButtonClicked();

        // Use free hint if available.
        if (SpotIt.UseFreeHint())
        {
            // A free hint reveals a difference immediately and ends the method here.
            m_CurrnetLevel.RevealDifference();
            AnalyticsManager.LogEvent("V2_Booster", SpotIt.GetLevelIndex(Instance.GetLevelID()).ToString());

            return;
        }

        // Show rewarded video.      
        AnalyticsManager.LogEvent("V2_RewardRequest", SpotIt.GetLevelIndex(Instance.GetLevelID()).ToString());
        // On this path the method reveals no difference; it only logs the request, checks the
        // connection and shows the rewarded video cascade.
        SpotIt.CheckConnection();
        AnalyticsManager.Instance.RewVideoCascadeShow();
    }
}
