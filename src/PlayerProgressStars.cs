using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's progress bar: PlayerProgress's star flight and shine, with the bar filled by the
/// share of the level's finds and the level's earned stars lit. The flights land on the child
/// named "Star".
/// </summary>
public class PlayerProgressStars : PlayerProgress
{
    [SerializeField]
    private Image m_LevelFill;

    [SerializeField]
    private GameObject[] m_EarnedStars;

    public void Set(float progress)
    {
        m_LevelFill.fillAmount = progress;
    }

    /// <summary>
    /// Called as a level starts; the bar empties too, since the finds of each visit are counted
    /// from zero.
    /// </summary>
    public void SetStars(int stars)
    {
        for (int i = 0; i < m_EarnedStars.Length; i++)
            m_EarnedStars[i].SetActive(i < stars);

        Set(0.0f);
    }
}
