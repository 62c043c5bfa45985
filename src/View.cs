using System;
using UnityEngine;

/// <summary>
/// Base of the screens that GuiFrontend shows and hides. The hooks follow the view's own
/// lifecycle: OnInitialze once when GuiFrontend takes it (before any Start), OnEnabled and
/// OnDisabled each time its object is shown and hidden, OnDeinitialze when GuiFrontend goes.
/// </summary>
public abstract class View : MonoBehaviour
{
    /// <summary>
    /// Raised when a view is opened over the others and again when the view above it closes.
    /// </summary>
    public static event Action<View> OnOpen;

    public GuiFrontend Frontend { get; private set; }

    private bool m_Initialized = false;

    internal void Initialize(GuiFrontend frontend)
    {
        Frontend = frontend;
        m_Initialized = true;
        OnInitialze();
    }

    internal void Deinitialize()
    {
        m_Initialized = false;
        OnDeinitialze();
    }

    internal void RaiseOpen()
    {
        if (OnOpen != null)
            OnOpen(this);
    }

    protected abstract void OnInitialze();

    protected abstract void OnEnabled();

    protected abstract void OnDisabled();

    protected abstract void OnDeinitialze();

    public virtual void OnBack()
    {
    }

    protected virtual void Update()
    {
    }

    private void OnEnable()
    {
        // A view active in the scene may get OnEnable before GuiFrontend has taken it.
        if (m_Initialized)
            OnEnabled();
    }

    private void OnDisable()
    {
        if (m_Initialized)
            OnDisabled();
    }
}
