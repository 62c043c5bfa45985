using System.Collections;
using Assets.Main.src.app.utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Monobehaviour responsible for managing each level preview in the Selection screen.
/// </summary>
public class LevelSelector : MonoBehaviour
{
    [Header("SceneReferences")]
    [SerializeField]
    private GameObject m_GoldenFrameGo;
    [SerializeField]
    private Button m_PlayButton;
    [SerializeField]
    private Image m_PreviewImage;
    [SerializeField]
    private GameObject m_StarsGo;

    private DynamicMaterial m_DynamicMaterial;
    private SaveMouseDown m_SaveMouseDown;

    private int m_Idx;
    private GuiFrontend m_FrontEnd;
    private bool SkipRefresh = false;

    public int StarsCompleted { get; private set; }
    private Vector3 StarStart
    {
        get { return m_PlayButton.transform.position; }
    }

    /// <summary>
    /// Initialize the selection preview with required information for it to start working.
    /// </summary>
    /// <param name="frontend">A reference to the GuiFrontend view.</param>
    /// <param name="idx">The selection index to use.</param>
    public void Init(GuiFrontend frontend, int idx)
    {
        m_Idx = idx;
        m_FrontEnd = frontend;
        // The level's stored stars set the starting tile state before the first Refresh.
        Level level = SpotIt.GetLevel(m_Idx);

        name = "LevelBotton-" + idx;

        // Set the amount of stars gained in previous sessions.
        StarsCompleted = level.Stars;

        m_SaveMouseDown = GetComponent<SaveMouseDown>();
        m_SaveMouseDown.CLICK.AddListener(OnClicked);
        m_DynamicMaterial = m_PreviewImage.GetComponent<DynamicMaterial>();
    }

    /// <summary>
    /// Returns if a level is considered completed.
    /// </summary>
    /// <param name="level">Level reference</param>
    public bool IsLevelComleted(Level level)
    {
        return level.Stars == SpotIt.MAX_STARS_PER_LEVEL;
    }

    /// <summary>
    /// When invoked - will refresh the entire selection on screen.
    /// </summary>
    public void Refresh()
    {
        Level level = SpotIt.GetLevel(m_Idx);

        // Refresh level image.
        m_PreviewImage.sprite = level.Selection;

        // Refresh level progress.
        StarsCompleted = level.Stars;

        // Play shows only for unstarted levels, and stars replace it once any are earned.
        m_PlayButton.gameObject.SetActive(StarsCompleted <= 0);
        m_StarsGo.SetActive(StarsCompleted > 0);

        SetFrame(IsLevelComleted(level));

        // While AnimateStars runs, star visibility and the shine are left to the animation so a
        // Refresh cannot show them early.
        if (!SkipRefresh)
        {
            if (null != m_DynamicMaterial)
                m_DynamicMaterial.enabled = IsLevelComleted(level);

            // Refresh level stars.
            for (int i = 0; i < StarsCompleted; i++)
                m_StarsGo.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void Deinit()
    {
        // Remove persistent events.
        m_SaveMouseDown.CLICK.RemoveListener(OnClicked);
    }

    /// <summary>
    /// Play stars animation once.
    /// </summary>
    /// <param name="sender">Selection screen reference.</param>
    /// <param name="starsGained">New stars gained in previous session.</param>
    public void AnimateStars(SelectionScreen sender, int starsGained)
    {
        SkipRefresh = true;
        Level level = SpotIt.GetLevel(m_Idx);

        // Set total progress view to not include unacknowleged stars.
        sender.GuiSetGlobalProgress(SpotIt.GetTotalStars() - starsGained);

        // Hide the stars gained since the last show.
        for (int i = StarsCompleted - starsGained; i < StarsCompleted; i++)
            m_StarsGo.transform.GetChild(i).gameObject.SetActive(false);

        // Stars are revealed one second apart, scaling up from 0.
        for (int i = 0; i < starsGained; i++)
        {
            // Stars shown once this one is in, kept per star for its callback.
            int shown = i + 1;
            Transform star = m_StarsGo.transform.GetChild(StarsCompleted - starsGained + i);
            star.gameObject.SetActive(true);
            star.DOScale(0.0f, 1.0f).SetEase(Ease.OutBack).From().SetDelay(i * 1.0f).OnComplete(() =>
            {
                int progress = SpotIt.GetTotalStars() - (starsGained - shown);
                StartCoroutine(DynMatAnimate(star.GetComponent<DynamicMaterialAnimator>(), 0.4f));
                star.GetChild(0).gameObject.SetActive(true);
                sender.GuiSetGlobalProgress(progress);

                // The last star ends the animation; its progress is already the total.
                if (shown == starsGained)
                    SkipRefresh = false;
            });
        }
    }

    /// <summary>
    /// Flips the animator for one delay period, then restores it, giving a single flash.
    /// </summary>
    private IEnumerator DynMatAnimate(DynamicMaterialAnimator target, float delay)
    {
        bool enabled = target.enabled;
        yield return new WaitForSeconds(delay);

        target.enabled = !enabled;
        yield return new WaitForSeconds(delay);
        target.enabled = enabled;
    }

    private void SetFrame(bool golden)
    {
        m_GoldenFrameGo.SetActive(golden);
    }

    #region Interface
    private void OnClicked()
    {
        m_FrontEnd.PlayButtonClicked();
        LevelScreen level = (LevelScreen)m_FrontEnd.OpenView(typeof(LevelScreen));
        level.SetLevel(m_Idx);
    }
    #endregion
}
