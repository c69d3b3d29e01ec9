/*
 * Stand-in for NGUI's widgets: UIRect, UIWidget, UILabel, UISprite, UITexture and UIAtlas. Nothing
 * is drawn; a widget keeps what it would show (text, sprite name, texture, colour, size), which
 * NGUIHost.Describe reads for the player's text screen. A label's printed size comes from its
 * text laid out in lines of its width, each character fontSize wide and high. What NGUI serializes
 * is marked [SerializeField], so that Instantiate copies it.
 */
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        Left,
        Center,
    }

    [field: SerializeField] public Color color { get; set; } = Color.white;
    [field: SerializeField] public Pivot pivot { get; set; } = Pivot.Center;
    [field: SerializeField] public int width { get; set; } = 100;
    [field: SerializeField] public int height { get; set; } = 100;

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }

    public override float alpha
    {
        get { return color.a; }
        set
        {
            Color c = color;
            c.a = value;
            color = c;
        }
    }
}

public class UILabel : UIWidget
{
    [field: SerializeField] public string text { get; set; } = "";
    [field: SerializeField] public int fontSize { get; set; } = 16;
    [field: SerializeField] public Color gradientBottom { get; set; } = new Color(0.7f, 0.7f, 0.7f);

    public int finalFontSize
    {
        get { return fontSize; }
    }

    public Vector2 printedSize
    {
        get
        {
            int size = Math.Max(1, fontSize);
            int perLine = Math.Max(1, width / size);
            int lines = 0;
            int widest = 0;
            foreach (string line in (text ?? "").Split('\n'))
            {
                lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
                widest = Math.Max(widest, Math.Min(line.Length, perLine));
            }
            return new Vector2(widest * size, lines * size);
        }
    }
}

public class UISprite : UIWidget
{
    [field: SerializeField] public string spriteName { get; set; }
}

public class UITexture : UIWidget
{
    [field: SerializeField] public Texture mainTexture { get; set; }
}

public class UIAtlas : MonoBehaviour
{
}
