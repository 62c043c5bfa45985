using System;
using Assets.Ads.Models.Enums;
using UnityEngine;

/// <summary>
/// Lazily creates one ScreenBox host object; the instance is cleared on close so the next show
/// builds a fresh object.
/// </summary>
public class ScreenBoxManager
{
    private static ScreenBoxManager m_Instance;

    private ScreenBox m_GuiLayerView;

    public ScreenBoxManager()
    {
        // The object is not marked persistent, so a scene change destroys it while m_Instance
        // still refers to it; Init then builds a new one.
        var obj = new GameObject("~DynamicDebug");
        m_GuiLayerView = obj.AddComponent<ScreenBox>();
    }

    public static ScreenBoxManager Init()
    {
        if (m_Instance == null || m_Instance.m_GuiLayerView == null)
            m_Instance = new ScreenBoxManager();
        return m_Instance;
    }

    public static void ShowInterst()
    {
        Init().m_GuiLayerView.ShowInterest();
        // Click is set after Show, but both happen in the same frame before OnGUI can run.
        Init().m_GuiLayerView.Click = DestoryInterest;
    }

    public static void ShowVideo(Action<bool> signal)
    {
        Init().m_GuiLayerView.ShowVideo(signal);
        Init().m_GuiLayerView.Click = DestoryInterest;
 }

    /// <summary>
    /// Used for both interstitial and video close to let the next call create a new box.
    /// </summary>
    private static void DestoryInterest()
    {
        m_Instance = null;
    }

   
}
