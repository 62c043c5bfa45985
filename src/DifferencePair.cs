/*
 * Groups the buttons that mark one difference so that a tap on any of them reveals it once.
 * Initialize must run first to cache the buttons. LevelStarted then wires their clicks to Reveal,
 * and LevelFinished unwires them. Reveal passes the tapped position to the level's callback and
 * shows each "Difference" child as a playing circle.
 */
using System;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using UnityEngine;
using UnityEngine.UI;

public class DifferencePair : MonoBehaviour, IInspectable
{
    private Button[] m_Differencies;
    public bool IsRevealed { get; private set; }
    private Action<Vector3> m_OnRevelaed;

    #region Initialization

    public void Initialize()
    {
        // Passing true also collects buttons on inactive children.
        m_Differencies = GetComponentsInChildren<Button>(true);
        foreach (Button button in m_Differencies)
        {
            button.interactable = false;
        }

        foreach (Transform child in transform)
        {
            if (child.gameObject.name.Contains("Difference"))
            {
                var image = child.GetComponent<Image>();
                image.SetAlfa(0);
            }
        }
    }

    public void LevelStarted(Action<Vector3> OnReveal)
    {
        IsRevealed = false;
        m_OnRevelaed = OnReveal;

        foreach (Button diff in m_Differencies)
        {
            diff.interactable = true;
            // Each iteration captures its own button, so the callback receives the position of the
            // button actually tapped.
            diff.onClick.AddListener(() => Reveal(diff.transform.position));
        }

        SwitchDifferenceCircle(false);
    }

    public void LevelFinished()
    {
        m_OnRevelaed = null;

        foreach (Button diff in m_Differencies)
        {
            // Without this, the next LevelStarted would add a second Reveal call to each click.
            diff.onClick.RemoveAllListeners();
        }
    }

    #endregion

    public void Reveal(Vector3 position)
    {
        if (!LevelScreen.Instance.IsInputAvailable(position))
            return;

        // Only the first accepted tap counts, and later taps on any of the pair's buttons are
        // ignored.
        if (IsRevealed)
            return;

        LevelScreen.Instance.ResetTapCooldown();
        LevelScreen.Instance.HideHints(this);

        IsRevealed = true;

        foreach (Button diff in m_Differencies)
        {
            diff.interactable = false;
        }

        m_OnRevelaed(position);

        SwitchDifferenceCircle(true);
    }

    private void SwitchDifferenceCircle(bool enabled)
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name.Contains("Difference"))
            {
                if (enabled)
                {
                    var spriteSheet = child.GetComponent<SpriteSheet>();
                    spriteSheet.GotoAndPlay(0);
                }

                var image = child.GetComponent<Image>();
                image.SetAlfa(enabled ? 1 : 0);
            }
        }
    }
}
