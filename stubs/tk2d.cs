// Stand-in for 2D Toolkit (tk2d), the sprite and text renderer. Nothing is drawn: the components
// keep what the scripts set (colour, text, the clip played) for the host to read.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(1, 1, 1, 1);
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string clip;
    public bool playing;

    public void Play()
    {
        playing = true;
    }

    public void Play(string clipName)
    {
        clip = clipName;
        playing = true;
    }
}

public class tk2dCameraAnchor : Behaviour
{
}
