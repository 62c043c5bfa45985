using UnityEngine;

public class ButtonGui
{
    public Rect rec;
    public GUIContent context ;

    public ButtonGui( Rect rec , GUIContent context)
    {
        this.rec =  rec;
        this.context = context;
    }
}
