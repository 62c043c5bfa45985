/*
 * Quits the application when the yes button is clicked; back closes this popup by its own type
 * through Frontend.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitPopup : View
{
  [SerializeField] Button m_YesButton;

  protected override void OnInitialze()
  {
    m_YesButton.onClick.AddListener(OnYesButtonClicked);
  }

  protected override void OnEnabled()
  {
  }

  protected override void OnDisabled()
  {
  }

  protected override void OnDeinitialze()
  {
    // Undoes the listener added in OnInitialze.
    m_YesButton.onClick.RemoveListener(OnYesButtonClicked);
  }

  public override void OnBack()
  {
    base.OnBack();
    Frontend.CloseView(GetType());
  }

  void OnYesButtonClicked()
  {
    Frontend.PlayButtonClicked();
    Application.Quit();
  }
}
