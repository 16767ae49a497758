// Stand-in for the 2D Toolkit plug-in: buttons that a touch reaches as OnPress(true/false), and the
// sprite, animator, text and tile map components, which only keep what they are told to show.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;

    void OnPress(bool isDown)
    {
        ButtonHandlerDelegate handler = isDown ? ButtonDownEvent : ButtonUpEvent;
        if (handler != null) handler(this);
    }
}

public class tk2dSprite : MonoBehaviour
{
    string spriteName;

    public void SetSprite(string name) { spriteName = name; }
    public override string Show() { return spriteName == null ? null : "sprite " + spriteName; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    string clip;

    public void Play(string name) { clip = name; }
    public override string Show() { return clip == null ? null : "anim " + clip; }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;

    public override string Show() { return "text " + text; }
}

public class tk2dTileMap : MonoBehaviour
{
}
