// Stand-in for Unity's UI module, not Unity itself: graphics keep what the scripts set on them.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public float alpha = 1f;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { this.alpha = alpha; }
    }

    public class Image : Graphic { public Sprite sprite; }
    public class RawImage : Graphic { public Texture2D texture; }
    public class Text : Graphic { public string text; }
}
