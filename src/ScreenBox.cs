/*
 * Draws a full-screen IMGUI overlay: either an interest box, or a video box that counts down seven
 * seconds from when the component was enabled, each with a centered Close button. Closing a video
 * passes true to the callback given to ShowVideo only after the countdown has ended. Either close
 * path destroys the GameObject and then calls Click, so Click must be set first.
 */
using System;
using UnityEngine;

public class ScreenBox : MonoBehaviour
{
    private bool m_ShowingInterest = false;
    private bool m_ShowingVideo = false;
    public Action Click;
    private float m_StartTime;
    private Action<bool> SIGNAL;

    private void OnEnable()
    {
        // Deadline seven seconds after the component is enabled; the video box and CloseVideo both
        // compare Time.time against it.
        m_StartTime = Time.time + 7;
    }

    void OnGUI()
    {
        if (m_ShowingInterest)
        {    
            GUI.skin.button.fontSize = (int)(0.05f * Screen.width);
            GUI.skin.button.fontSize = Screen.width/20;
            // The font size is a twentieth of the screen width by integer division; for example, a
            // width of 1080 pixels gives 54.
            GUI.skin.box.fontSize = Screen.width / 20;

            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Interest");

            ButtonGui closeBtn = AddButton("Close");
            if (GUI.Button(closeBtn.rec, closeBtn.content))
            {
                CloseClick();
            }
         }

        if (m_ShowingVideo)
        {
            GUI.skin.button.fontSize = (int)(0.05f * Screen.width);
            GUI.skin.button.fontSize = Screen.width / 20;
            GUI.skin.box.fontSize = Screen.width/20;

            if (m_StartTime > Time.time)
            {
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Video - " + (m_StartTime - Time.time));
            }
            else
            {
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Video - DONE" );
            }

            ButtonGui closeBtn = AddButton("Close");
            if (GUI.Button(closeBtn.rec, closeBtn.content))
            {
                CloseVideo();
            }
        }
    }

    private void CloseVideo()
    {
        if (m_StartTime > Time.time)
        {
            SIGNAL(false);
        }
        else
        {
            SIGNAL(true);
        }

        // Destroy takes effect after the current frame, so Click still runs.
        m_ShowingVideo = false;
        Destroy(gameObject);
        Click();
    }

    public ButtonGui AddButton(string text)
    {
        GUIContent content = new GUIContent();
        content.text = text;
        // A 200 by 200 button centered on the screen; on a 1080 by 1920 screen its corner is at
        // 440, 860.
        return new ButtonGui( new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 200, 200) , content);
    }

    private void CloseClick()
    {
        m_ShowingInterest = false;
        Destroy(gameObject);
        Click();
    }

    void Update()
    {
    }

    public void ShowInterest()
    {
        m_ShowingInterest = true;
    }

    public void ShowVideo(Action<bool> signal )
    {
        SIGNAL = signal;
        m_ShowingVideo = true;
    }
}
