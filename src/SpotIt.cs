/*
 * Holds the game's persistent progress as a static JSON save in PlayerPrefs and exposes it to
 * other code through static methods. Awake collects every Level under the levels parent, loads and
 * migrates the save, starts the time manager with the saved timer state, copies each level's
 * stored progress into it, and restores the audio setting. Level successes write progress back and
 * count toward a session tally that, together with a timer, decides when the rate-us prompt is
 * due. Awake must run before any static accessor, since they all read the static fields it fills.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Newtonsoft.Json;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.External_Assets.Utils;

public class SpotIt : MonoBehaviour
{
  private const string SAVE_KEY = "Save";
  private const string AUDIO_KEY = "Audio";

  private const int TARGET_FPS = 30;

  private const string RATEUS_TIMER_ID = "rateUs";
  /// <summary>
  /// Timer lengths used by ResetPopupTimer; the first prompt waits RATEUS_TIMER_INIT plus
  /// RATEUS_TIMER_GROWTH per RateUsDelayed, later ones RATEUS_TIMER_INIT plus RATEUS_TIMER_LONG.
  /// </summary>
  private const int RATEUS_TIMER_INIT = 5 * 60;
  private const int RATEUS_TIMER_GROWTH = 1 * 60;
  private const int RATEUS_TIMER_LONG = 12 * 3600;
  /// <summary>
  /// Once Rated reaches this, no further rate-us timers are created.
  /// </summary>
  private const int RATEUS_POPUP_COUNT = 2;
  private const int RATEUS_GAIN_COUNT = 3;

  [SerializeField] Transform m_LevelsParent;
  [SerializeField] GameObject m_internetCheckerDialog;

  /// <summary>
  /// Scales the first rate-us wait; it is only read when the timer is created.
  /// </summary>
  public static int RateUsDelayed;

  private static Level[] m_Levels;
  private static Level m_CurrentLevel;

  private static SaveData m_SaveData;
  /// <summary>
  /// Net successes this session, clamped to plus or minus RATEUS_GAIN_COUNT; never saved.
  /// </summary>
  private static int m_SessionStars;

  public static int MAX_STARS_PER_LEVEL { get { return 3; } }
  public static int DIFFERENCES_PER_STAR_INITIAL { get { return 5; } }
  public static int DIFFERENCES_PER_STAR_DROPDOWN { get { return 1; } }
  public static float MAX_TAPS_PER_SECOND { get { return 2f; } }

  public static int HINTS_PER_RV { get { return 3; } }

  public static SpotIt Instance = null;
  public static bool IsAudioOn { get; private set; }

  void Awake()
  {
    Instance = this;
    Application.targetFrameRate = TARGET_FPS;
    gameObject.AddComponent<CallBackManager>();
    m_Levels = m_LevelsParent.GetComponentsInChildren<Level>(true);
    if (PlayerPrefs.HasKey(SAVE_KEY))
    {
      string save = PlayerPrefs.GetString(SAVE_KEY);
      m_SaveData = JsonConvert.DeserializeObject<SaveData>(save);
      // Migration runs before Version is stamped at the end of Awake, because it uses an empty
      // Version to detect old saves.
      MigrateOldData();
    }
    else
    {
      m_SaveData = new SaveData();
    }
    InitTime();
    foreach (var level in m_Levels)
    {
      level.Initialize();
      // Levels with no save entry start at 0 revealed; stars are derived from the revealed count,
      // not stored.
      level.Revealed = (m_SaveData.LevelsData.Exists(d => d.ID == level.ID)) ? m_SaveData.LevelsData.Find(d => d.ID == level.ID).progress : 0;
      level.Stars = level.RevealedToStars();
    }
    // Without a stored setting, audio is on and the listener volume is left unchanged.
    if (PlayerPrefs.HasKey(AUDIO_KEY))
    {
      int volume = PlayerPrefs.GetInt(AUDIO_KEY);
      IsAudioOn = volume > 0 ? true : false;
      AudioListener.volume = IsAudioOn ? 1 : 0;
    }
    else
    {
      IsAudioOn = true;
    }

    Level.OnSucceed += OnLevelSucceed;
    // Stamped in memory only; it is written out on the next Save.
    m_SaveData.Version = Application.version;

  }

  void Start()
  {
    LevelScreen.Instance.UpdateHintsLabel(m_SaveData.Hints);
    int pixelDragThreshold = EventSystem.current.pixelDragThreshold;
    // Scales the drag threshold by screen density relative to 160 dpi, never going below the
    // original, then doubles it: a threshold of 10 at 320 dpi gives max(10, 20) * 2 = 40; if dpi
    // reads 0 the result is 20.
    EventSystem.current.pixelDragThreshold = Mathf.Max(pixelDragThreshold, (int)(pixelDragThreshold * Screen.dpi / 160f)) * 2;
    InternetChecker.Instance.SignalStatusChanged.AddListener(OnInternetChange);
  }

  public static void CheckConnection()
  {
    InternetChecker.Instance.CheckConnection();
    // Shows the dialog only while the checker reports no connection, right after asking it to
    // recheck.
    Instance.m_internetCheckerDialog.SetActive(InternetChecker.Instance.IsInternetAvailable == false);
  }

  void InitTime()
  {
    if (m_SaveData.TimeVO == null)
    {
      m_SaveData.TimeVO = new TimeManagerVO();
      // A fresh time state also resets the rate-us count, so the timers and the count start
      // together.
      m_SaveData.Rated = 0;
    }
    TimeManager.Init(m_SaveData.TimeVO);
    // The timer is recreated when it is missing, and on every launch while Rated is still 0.
    if (!TimeManager.Instance.IsExist(RATEUS_TIMER_ID) || HasRated() == 0)
    {
      ResetPopupTimer();
    }
  }

  void OnInternetChange(bool isAvailable)
  {
    Debug.Log("InternetConnection changed state to " + isAvailable);
  }

  private void OnDestroy()
  {
    Level.OnSucceed -= OnLevelSucceed;
  }

  public void OnApplicationPause(bool pause)
  {
    // Flushes PlayerPrefs writes such as the audio setting, which ToogleAudio does not save by
    // itself.
    PlayerPrefs.Save();
  }

  public void OnApplicationQuit()
  {
    PlayerPrefs.Save();
  }

  public static bool LevelSaveExists(string levelID)
  {
    return m_SaveData.LevelsData.Exists(l => l.ID == levelID);
  }

  /// <summary>
  /// Returns whether a hint was available before this call; a refill sets hints to HINTS_PER_RV
  /// rather than adding, and shows the refill popup.
  /// </summary>
  public static bool UseFreeHint(bool refill = false)
  {
    bool targetConsumed = (m_SaveData.Hints > 0);
    if (refill)
    {
      m_SaveData.Hints = HINTS_PER_RV;
      LevelScreen.Instance.m_HintsPopupGo.SetActive(true);
    }
    else
    {
      // Clamped, so repeated use at zero keeps Hints at 0.
      m_SaveData.Hints = Mathf.Max(0, m_SaveData.Hints - 1);
    }
    LevelScreen.Instance.UpdateHintsLabel(m_SaveData.Hints);
    Save();
    return targetConsumed;
  }

  public static Level GetLevel(int idx)
  {
    // Throws for an index outside 0 to GetLevelCount() - 1.
    return m_Levels[idx];
  }

  public static int GetLevelIndex(string ID)
  {
    // Returns -1 when no level has this ID.
    return Array.FindIndex(m_Levels, level => level.ID == ID);
  }

  public static int GetLevelCount()
  {
    return m_Levels.Length;
  }

  public static int GetFunnel(int stars = 1)
  {
    // Counts levels with exactly this many stars; GetFunnelCumulative counts those with at least
    // this many.
    return m_Levels.Count(l => l.Stars == stars);
  }

  public static int GetFunnelCumulative(int stars = 1)
  {
    return m_Levels.Count(l => l.Stars >= stars);
  }

  public static int GetTotalReveals()
  {
    return m_Levels.Sum(l => l.Revealed);
  }

  public static int GetTotalStars()
  {
    // Recomputes stars from Revealed instead of reading the Stars field.
    return m_Levels.Sum(l => l.RevealedToStars());
  }

  public static Level GetLevel(string ID)
  {
    // Null when no level matches.
    return m_Levels.FirstOrDefault(l => l.ID == ID);
  }

  public static void ToogleAudio()
  {
    IsAudioOn = !IsAudioOn;
    AudioListener.volume = IsAudioOn ? 1 : 0;
    PlayerPrefs.SetInt(AUDIO_KEY, IsAudioOn ? 1 : 0);
  }

  public static int HasRated()
  {
    return m_SaveData.Rated;
  }

  public static void SetRated(int newValue)
  {
    m_SaveData.Rated = newValue;
  }

  public static void ResetPopupTimer(bool increaseCounter = false)
  {
    // Without increaseCounter, the count is rewritten unchanged.
    SetRated(increaseCounter ? HasRated() + 1 : HasRated());
    if (HasRated() >= RATEUS_POPUP_COUNT)
      return;
    // With Rated 0 and RateUsDelayed 2, the timer is 300 + 60 * 2 = 420; with Rated 1 it is 300 +
    // 43200 = 43500.
    TimeManager.Instance.CreateTimer(RATEUS_TIMER_ID, RATEUS_TIMER_INIT + (HasRated() == 0 ? RATEUS_TIMER_GROWTH * RateUsDelayed : RATEUS_TIMER_LONG));
  }

  public static bool IsRateUsExpired()
  {
    // False when TimeManager is not set up or the timer does not exist.
    if (TimeManager.Instance != null && TimeManager.Instance.IsExist(RATEUS_TIMER_ID) && TimeManager.Instance.IsExpired(RATEUS_TIMER_ID))
    {
      return true;
    }
    return false;
  }

  public static bool IsRateUsProgressed()
  {
    // True once the session tally reaches RATEUS_GAIN_COUNT and fewer than RATEUS_POPUP_COUNT
    // prompts have been counted.
    return m_SessionStars >= RATEUS_GAIN_COUNT && HasRated() < RATEUS_POPUP_COUNT;
  }

  void OnLevelSucceed(string ID, int starsGained)
  {
    // Writes the level's current Revealed into its save entry, adding an entry if absent, as
    // SaveLvl does; First throws if no loaded level has this ID.
    int revealed = m_Levels.First(l => l.ID == ID).Revealed;
    if (m_SaveData.LevelsData.Exists(l => l.ID == ID))
    {
      m_SaveData.LevelsData.Find(l => l.ID == ID).progress = revealed;
    }
    else
    {
      m_SaveData.LevelsData.Add(new SaveData.LevelData() { ID = ID, progress = revealed });
    }
    Save();
    // Each success adds 1, regardless of starsGained.
    AddSessionProgress(1);
  }

  public static void Save()
  {
    // Serializes the whole save, including the time state, and flushes PlayerPrefs.
    string save = JsonConvert.SerializeObject(m_SaveData);
    PlayerPrefs.SetString(SAVE_KEY, save);
    PlayerPrefs.Save();
  }

  public static void SaveLvl(string ID)
  {
    int revealed = m_Levels.First(l => l.ID == ID).Revealed;
    if (m_SaveData.LevelsData.Exists(l => l.ID == ID))
    {
      m_SaveData.LevelsData.Find(l => l.ID == ID).progress = revealed;
    }
    else
    {
      m_SaveData.LevelsData.Add(new SaveData.LevelData() { ID = ID, progress = revealed });
    }
    Save();
  }

  public static string LoadAdBundleId()
  {
    return m_SaveData.AdBundle;
  }

  public static void SaveAdBundleId(string bundle)
  {
    m_SaveData.AdBundle = bundle;
    Save();
  }

  public static void AddSessionProgress(int progress)
  {
    // Clamped to [-3, 3], so once the tally is at 3, further gains change nothing.
    m_SessionStars = Mathf.Clamp(m_SessionStars + progress, -RATEUS_GAIN_COUNT, RATEUS_GAIN_COUNT);
  }

  void MigrateOldData()
  {
    // Each recognised old finished-level ID is replaced by an entry for its new ID with progress
    // DIFFERENCES_PER_STAR_INITIAL; unrecognised IDs are dropped, and the old list is cleared so
    // this runs only once.
    if (m_SaveData.FinishedLevels != null && m_SaveData.FinishedLevels.Count > 0)
    {
      foreach (var oldLevel in m_SaveData.FinishedLevels)
      {
        switch (oldLevel)
        {
          case "1cfbe99b-240b-436d-8b3b-cb1d5e6c6752":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "58c0086a-6689-4815-9d25-6a19b8500e4f", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "76c29150-51e6-4e2b-b0a0-4ae965daa13f":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "f951cbd1-f07b-48e1-a842-96a3345c579a", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "99922736-375a-4897-97d9-7a1c3a9109f4":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "0b3cd004-7a71-4c15-b833-7ea3dc0514e1", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "0fc612c9-3c1c-4372-b69f-0eae4b2ccebb":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "c4abcf9b-2f73-4b41-b9b8-9ece2bf14b30", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "4787d46f-d8ab-483e-838d-ee9774fb919d":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "3934b752-d2ae-439f-b051-bee6854fd0da", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "10f79522-1853-4b57-bf2d-8c1fe744360d":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "6f82847b-8158-46ae-b204-8305fd1cec2c", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "0d982b3c-c222-4b3f-9fd3-451b58b34af5":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "6b9d04bb-755b-4a1b-a15e-80c4736efeef", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "981ffe69-480f-4247-b525-1cfc5627d92b":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "5f437245-acbd-4bba-960c-a4aa4fae04fe", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "eed65917-7342-426f-87fe-ca8f9c222d15":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "5ece7287-72ef-4b67-bb48-5a7a2143c9d1", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "6a0b5373-bf7d-4ec9-9991-9ac4d7eebc0e":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "9cf8d0b6-bd9f-4b4a-82b4-1b398a933ea0", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "3b91f654-c3d2-468f-8f81-1408a484bbae":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "14920546-d847-43a2-83da-1b58a1a55e55", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
          case "be622fc5-c851-4dec-aac3-df6d84e2e15f":
            m_SaveData.LevelsData.Add(new SaveData.LevelData { ID = "4eef6880-4304-4148-9cc8-f416514e8fcf", progress = DIFFERENCES_PER_STAR_INITIAL });
            break;
        }
      }
      m_SaveData.FinishedLevels.Clear();
    }

    // Saves without a Version get their progress raised: 9 or more becomes 12, exactly 8 becomes
    // 9, and lower values stay.
    if (string.IsNullOrEmpty(m_SaveData.Version))
    {
      foreach (var level in m_SaveData.LevelsData)
      {
        if (level.progress >= 9)
        {
          level.progress = 12;
        }
        else if (level.progress >= 8)
        {
          level.progress = 9;
        }
      }

      m_SaveData.Version = Application.version;
    }
    Save();
  }

  /// <summary>
  /// Serialized with Newtonsoft; fields absent from the stored JSON keep the initializer values
  /// below.
  /// </summary>
  private class SaveData
  {
    public string Version;
    public string AdBundle;

    public int Rated;
    public TimeManagerVO TimeVO;

    public List<LevelData> LevelsData = new List<LevelData>();

    /// <summary>
    /// New saves start with HINTS_PER_RV hints.
    /// </summary>
    public int Hints = HINTS_PER_RV;

    public List<string> FinishedLevels = new List<string>(16); // old save support only

    [Serializable]
    public class LevelData
    {
      public string ID;
      /// <summary>
      /// Revealed count for the level, as copied into Level.Revealed in Awake.
      /// </summary>
      public int progress;
    }
  }
}
