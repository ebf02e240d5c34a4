// Stand-in for the NGUI 2.x widgets the game's screens use. Nothing is drawn: each widget only
// holds the value the game sets or the player gives (the host prints the changes).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public UIAtlas atlas;
}

public class UISlicedSprite : UISprite { }

public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name;
        public Rect inner;
    }

    public List<Sprite> spriteList = new List<Sprite>();

    /// <summary>The sprite of that name, or null when the atlas has none.</summary>
    public Sprite GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }
}

public class UISlider : UIWidget
{
    float value;

    /// <summary>Held within 0..1, as the slider shows it.</summary>
    public float sliderValue
    {
        get { return value; }
        set { this.value = Mathf.Clamp01(value); }
    }
}

public class UIPopupList : UIWidget
{
    public string selection = string.Empty;
}

public class UIInput : UIWidget
{
    public UILabel label;
}
