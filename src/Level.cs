using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Container for actual level items
/// </summary>
public class Level : MonoBehaviour
{
    /// <summary>
    /// DifferenceRevealed invokes this without a null check, so a subscriber must be attached
    /// before play starts.
    /// </summary>
    public static Action<string, int> OnSucceed;
	public static Action OnRevealed;

	public Sprite Selection;
	public Sprite Left;
	public Sprite Right;

    public string ID { get { return m_ID; } }
    
    /// <summary>
    /// Difference pairs list
    /// </summary>
    private DifferencePair[] m_DifferencePairs;
    /// <summary>
    /// Number of revealed diffs
    /// </summary>
    public int Revealed { get; set; }
    /// <summary>
    /// Number of stars earned
    /// </summary>
    public int Stars { get; set; }

    [SerializeField]
    private string m_ID;
    
    /// <summary>
    /// Stars at StartLevel. OnSucceed reports Stars minus this, i.e. stars gained in this session.
    /// </summary>
    private int starsAtStart = 0;
    
    public void Initialize()
    {
        // Passing true finds pairs under inactive children too. The level then stays hidden until
        // StartLevel.
        m_DifferencePairs = GetComponentsInChildren<DifferencePair>(true);
        foreach(DifferencePair p in m_DifferencePairs)
        {
            p.Initialize();
        }
        gameObject.SetActive(false);
    }

    #region Levels Main Logic Methods

    /// <summary>
    /// Activates pair handling
    /// </summary>
    public void StartLevel()
    {
        gameObject.SetActive(true);
        foreach(DifferencePair p in m_DifferencePairs)
        {
            p.LevelStarted(DifferenceRevealed);
        }

        starsAtStart = Stars;
    }
    /// <summary>
    /// Turns off pair handling
    /// </summary>
    public void FinishLevel()
    {
        foreach(DifferencePair p in m_DifferencePairs)
        {
            p.LevelFinished();
        }
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Hints at the first unrevealed, unhinted diff
    /// </summary>
    public void RevealDifference()
    {
        // Hierarchy order decides which pair gets the hint. If every pair is revealed or hinted,
        // nothing happens.
        foreach(DifferencePair p in m_DifferencePairs)
        {
            if(p.IsRevealed)
                continue;
            if(LevelScreen.Instance.IsPairHinted(p))
                continue;
            
            LevelScreen.Instance.HintAt(p);
            break;
        }
    }
    /// <summary>
    /// Invoked from DifferencePair when condition is made
    /// </summary>
    /// <param name="position">Position of diff on first image</param>
    public void DifferenceRevealed(Vector3 position)
    {
	    if (OnRevealed != null)
	    {
		    OnRevealed();
	    }

		// Revealed changes only when a star is awarded, so revealed minus lastRevealed counts the
		// finds since the last star.
		int revealed = 0;
		int lastRevealed = Revealed;
		foreach(DifferencePair p in m_DifferencePairs)
		{
			if(p.IsRevealed)
			{
				revealed++;
			}
		}
        
        // If the finds since the last star are at least what is needed for a star
        if(revealed - lastRevealed >= PairsPerStar())
        {
            Vector3 target = LevelScreen.Instance.m_LevelProgress.transform.Find("Star").position;
            LevelScreen.Instance.m_LevelProgress.StartCoroutine(LevelScreen.Instance.m_LevelProgress.FlyStar_Coroutine(position, target));
            Revealed = revealed;
            Stars = RevealedToStars();

            OnSucceed.Invoke(m_ID, Stars - starsAtStart);
        }
		else if (m_DifferencePairs.Length == revealed)
        {
            OnSucceed.Invoke(m_ID, Stars - starsAtStart);
        }
        
        UpdateProgress(revealed);
    }

	/// <summary>
	/// Minus one means the current Stars. Returns the finds needed to reach that many stars.
	/// </summary>
	public int StarsToRevealed(int stars = -1)
    {
        if(stars == -1)
            stars = Stars;
        int revealed = 0;
        for(int i = 0; i < stars; i++)
            revealed += PairsPerStar(i);

        return revealed;
    }
    /// <summary>
    /// Thresholds are cumulative. If INITIAL is 5, DROPDOWN is 1 and MAX is 3, they are 5, 9 and
    /// 12, so 10 finds give 2 stars.
    /// </summary>
    public int RevealedToStars(int revealed = -1)
    {
        if(revealed == -1)
            revealed = Revealed;
        int stars = 0;
        
        int[] mask = new int[SpotIt.MAX_STARS_PER_LEVEL];
        for(int i = 0; i < SpotIt.MAX_STARS_PER_LEVEL; i++)
			mask[i] = SpotIt.DIFFERENCES_PER_STAR_INITIAL - i * SpotIt.DIFFERENCES_PER_STAR_DROPDOWN;
        
		for(int i = 0; i < SpotIt.MAX_STARS_PER_LEVEL; i++)
        {
            int sum = 0;
            for(int j = 0; j <= i; j++) sum += mask[j];
            if(revealed >= sum) stars++;
        }
        return stars;
    }
    /// <summary>
    /// A negative argument means the current Stars. The result never drops below 0.
    /// </summary>
    public int PairsPerStar(int stars = -1)
    {
        if(stars < 0)
            stars = Stars;
        
        return Mathf.Max(0, SpotIt.DIFFERENCES_PER_STAR_INITIAL - stars * SpotIt.DIFFERENCES_PER_STAR_DROPDOWN);
    }
    
    /// <summary>
    /// Updates progress bar
    /// </summary>
    /// <param name="revealedDiffs">Number of revealed diffs</param>
    private void UpdateProgress(int revealedDiffs)
    {
        // Each star segment fills 0.33 of the bar, so a full bar is 0.99. Finds beyond the third
        // star's share are not shown.
        float fill = 0;
        // First star
        for(int i = 0; i < PairsPerStar(0); i++)
        {
            if(revealedDiffs > 0)
            {
                revealedDiffs--;
                fill += 1.0f / PairsPerStar(0) * 0.33f;
            }
        }
        // Second star
        for(int i = 0; i < PairsPerStar(1); i++)
        {
            if(revealedDiffs > 0)
            {
                revealedDiffs--;
                fill += 1.0f / PairsPerStar(1) * 0.33f;
            }
        }
		// Last star
		for(int i = 0; i < PairsPerStar(2); i++)
        {
            if(revealedDiffs > 0)
            {
                revealedDiffs--;
                fill += 1.0f / PairsPerStar(2) * 0.33f;
            }
        }
        
        LevelScreen.Instance.m_LevelProgress.Set(fill);
    }

    #endregion
}
