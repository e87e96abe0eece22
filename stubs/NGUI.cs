// Stand-in for the NGUI widgets: components that keep what they would draw (sprite names, texts,
// sizes, colours); nothing is rendered.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width;
    public float alpha { get => color.a; set => color.a = value; }
    public void MakePixelPerfect() { }
}

public class UISprite : UIWidget { public string spriteName; }
public class UILabel : UIWidget { public string text; }
public class UITexture : UIWidget { public Texture2D mainTexture; }

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    /// <summary>Puts the button back in its normal look when its screen comes back.</summary>
    public void OnEnabled() { }
}

public class TweenRotation : MonoBehaviour { }
public class UISpriteAnimation : MonoBehaviour { public string namePrefix; }
public class UI2DSpriteAnimation : MonoBehaviour { }
