using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks for a rating in place of an interstitial once SpotIt's rate-us timer has run out.
/// </summary>
public class RateUsPopup : View
{
    /// <summary>
    /// Rated counts the popups shown; a count no popup limit reaches stops them for good.
    /// </summary>
    private const int RATED = int.MaxValue;

    [SerializeField]
    private Button m_RateButton;

    [SerializeField]
    private Button m_LaterButton;

    [SerializeField]
    private string m_StoreUrl;

    protected override void OnInitialze()
    {
        m_RateButton.onClick.AddListener(OnRateButtonClicked);
        m_LaterButton.onClick.AddListener(OnLaterButtonClicked);
    }

    protected override void OnEnabled()
    {
    }

    protected override void OnDisabled()
    {
    }

    protected override void OnDeinitialze()
    {
        m_RateButton.onClick.RemoveListener(OnRateButtonClicked);
        m_LaterButton.onClick.RemoveListener(OnLaterButtonClicked);
    }

    /// <summary>
    /// Closing alone would leave the timer run out, and the selection screen under this popup,
    /// opened again by the close, would show it again at once; so back puts it off for a few
    /// minutes without counting it as shown.
    /// </summary>
    public override void OnBack()
    {
        base.OnBack();

        SpotIt.RateUsDelayed++;
        SpotIt.ResetPopupTimer();
        SpotIt.Save();

        Frontend.CloseView(GetType());
    }

    void OnRateButtonClicked()
    {
        Frontend.PlayButtonClicked();

        SpotIt.SetRated(RATED);
        SpotIt.Save();
        Application.OpenURL(m_StoreUrl);

        Frontend.CloseView(GetType());
    }

    /// <summary>
    /// Counts this popup as shown, so the next one waits the long timer and the last one never
    /// comes.
    /// </summary>
    void OnLaterButtonClicked()
    {
        Frontend.PlayButtonClicked();

        SpotIt.RateUsDelayed++;
        SpotIt.ResetPopupTimer(true);
        SpotIt.Save();

        Frontend.CloseView(GetType());
    }
}
