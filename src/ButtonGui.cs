/*
 * Pairs a screen rectangle with the GUI content drawn in it.
 */
using UnityEngine;

public class ButtonGui
{
    public Rect rec;
    public GUIContent content ;

    public ButtonGui( Rect rec , GUIContent content)
    {
        this.rec =  rec;
        this.content = content;
    }
}
