using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the game's audio on and off; one of its two child objects shows the current setting.
/// </summary>
[RequireComponent(typeof(Button))]
public class SoundButton : MonoBehaviour
{
    [SerializeField]
    private GameObject m_SoundOnGo;

    [SerializeField]
    private GameObject m_SoundOffGo;

    private Button m_Button;
    private GuiFrontend m_Frontend;

    public void Initialize(GuiFrontend frontend)
    {
        m_Frontend = frontend;
        m_Button = GetComponent<Button>();
        m_Button.onClick.AddListener(OnClicked);
    }

    public void Refresh()
    {
        m_SoundOnGo.SetActive(SpotIt.IsAudioOn);
        m_SoundOffGo.SetActive(!SpotIt.IsAudioOn);
    }

    public void Deinitialize()
    {
        m_Button.onClick.RemoveListener(OnClicked);
    }

    private void OnClicked()
    {
        SpotIt.ToogleAudio();
        // Played after the switch, so the click is heard only when the sound comes on.
        m_Frontend.PlayButtonClicked();
        Refresh();
    }
}
