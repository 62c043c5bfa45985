using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level list: one LevelSelector per level and the total of stars. Stars earned since the
/// screen was last shown animate in when it shows again, either by being enabled or by the view
/// above it closing.
/// </summary>
public class SelectionScreen : View
{
    [SerializeField]
    private LevelSelector m_LevelSelectorPrefab;

    [SerializeField]
    private Transform m_LevelSelectorsParent;

    [SerializeField]
    private PlayerProgress m_GlobalProgress;

    private List<LevelSelector> m_LevelSelectors = new List<LevelSelector>();

    protected override void OnInitialze()
    {
        for (int i = 0; i < SpotIt.GetLevelCount(); i++)
        {
            LevelSelector selector = Instantiate(m_LevelSelectorPrefab, m_LevelSelectorsParent);
            selector.Init(Frontend, i);
            m_LevelSelectors.Add(selector);
        }

        View.OnOpen += OnViewOpen;
    }

    protected override void OnEnabled()
    {
        Refresh();
    }

    protected override void OnDisabled()
    {
    }

    protected override void OnDeinitialze()
    {
        View.OnOpen -= OnViewOpen;

        foreach (LevelSelector selector in m_LevelSelectors)
            selector.Deinit();
    }

    public override void OnBack()
    {
        base.OnBack();

        Frontend.OpenView(typeof(ExitPopup));
    }

    public void GuiSetGlobalProgress(int stars)
    {
        m_GlobalProgress.Set(stars, SpotIt.GetLevelCount() * SpotIt.MAX_STARS_PER_LEVEL);
    }

    private void OnViewOpen(View view)
    {
        // This screen stays shown under the views opened over it, so their closing is its show.
        if (view == this)
            Refresh();
    }

    private void Refresh()
    {
        GuiSetGlobalProgress(SpotIt.GetTotalStars());

        foreach (LevelSelector selector in m_LevelSelectors)
        {
            // StarsCompleted still holds the count of the last show until Refresh reads the level.
            int starsBefore = selector.StarsCompleted;
            selector.Refresh();

            int starsGained = selector.StarsCompleted - starsBefore;
            if (starsGained > 0)
                selector.AnimateStars(this, starsGained);
        }
    }
}
