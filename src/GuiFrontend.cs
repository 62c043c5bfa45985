using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the screens. Every view is initialised in Awake, so anything a view sets up there is
/// ready for the scripts' Start; the first view is the one shown at launch. Views opened later
/// stack over it, and the back key goes to the top one.
/// </summary>
public class GuiFrontend : MonoBehaviour
{
    [SerializeField]
    private List<View> m_Views = new List<View>();

    [SerializeField]
    private AudioSource m_AudioSource;

    [SerializeField]
    private AudioClip m_ButtonClickedSound;

    /// <summary>
    /// Shown views, bottom first.
    /// </summary>
    private List<View> m_OpenViews = new List<View>();

    void Awake()
    {
        foreach (View view in m_Views)
        {
            // Hidden before it is initialised, so this hides nothing it has shown.
            view.gameObject.SetActive(false);
            view.Initialize(this);
        }

        m_OpenViews.Add(m_Views[0]);
        m_Views[0].gameObject.SetActive(true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            m_OpenViews[m_OpenViews.Count - 1].OnBack();
    }

    void OnDestroy()
    {
        foreach (View view in m_Views)
            view.Deinitialize();
    }

    /// <summary>
    /// Shows the view over the current one, which stays shown under it.
    /// </summary>
    public View OpenView(Type type)
    {
        View view = GetView(type);

        m_OpenViews.Remove(view);
        m_OpenViews.Add(view);
        view.gameObject.SetActive(true);
        view.RaiseOpen();

        return view;
    }

    /// <summary>
    /// Hides the view; the one under it counts as opened again.
    /// </summary>
    public void CloseView(Type type)
    {
        View view = GetView(type);

        m_OpenViews.Remove(view);
        view.gameObject.SetActive(false);
        m_OpenViews[m_OpenViews.Count - 1].RaiseOpen();
    }

    public void PlayOneShot(AudioClip clip)
    {
        m_AudioSource.PlayOneShot(clip);
    }

    public void PlayButtonClicked()
    {
        PlayOneShot(m_ButtonClickedSound);
    }

    private View GetView(Type type)
    {
        return m_Views.Find(v => v.GetType() == type);
    }
}
