/*
 * Converts colours between RGB and HSV, with hue in degrees and saturation and value on the same
 * scale as the RGB channels.
 */
using UnityEngine;

public static class ColorConvert
{
    public static void RgbToHsv(out float h, out float s, out float v, float r, float g, float b)
    {
        float max = ColorConvert.GetMaxColorValue(r, g, b);
        float min = ColorConvert.GetMinColorValue(r, g, b);
        v = max;

        if (max != 0)
        {
            s = (max - min) / max;
        }
        else
        {
            s = 0;
        }

        float rr, gr, br;

        // A grey input has max equal to min, so all ratios, and therefore the hue, come out 0.
        if (max - min != 0)
        {
            rr = (max - r) / (max - min);
            gr = (max - g) / (max - min);
            br = (max - b) / (max - min);
        }
        else
        {
            rr = 0;
            gr = 0;
            br = 0;
        }

        // The largest channel picks the sector: for r 1, g 0.5, b 0, max is r, br is 1 and gr is
        // 0.5, so h = 60 * (1 - 0.5) = 30.
        if (max == r)
        {
            h = 60 * (br - gr);
        }
        else if (max == g)
        {
            h = 60 * (2 + rr - br);
        }
        else
        {
            h = 60 * (4 + gr - rr);
        }

        // Wraps the negative hues of the red sector into the 0 to 360 range.
        if (h < 0)
        {
            h += 360;
        }
    }
    
    public static void RgbToHsv(out float h, out float s, out float v, Color rgb)
    {
        ColorConvert.RgbToHsv(out h, out s, out v, rgb.r, rgb.g, rgb.b);
    }
    
    public static void HsvToRgb(out float r, out float g, out float b, float h, float s, float v)
    {
        // The sector i must be 0 to 5, so hue must lie in [0, 360); a hue of 360 or a negative hue
        // falls to the default case and returns black.
        int i = (int)Mathf.Floor(h / 60);

        float f = h / 60 - i;

        // In even sectors f is flipped so that n falls instead of rising; h 30, s 1, v 1 gives i
        // 0, f 0.5, m 0, n 0.5 and the colour (1, 0.5, 0).
        if ((i & 1) == 0)
        {
            f = 1 - f;
        }

        float m = v * (1 - s);
        float n = v * (1 - s * f);

        switch (i)
        {
            case 0:
                r = v;
                g = n;
                b = m;
                break;
            case 1:
                r = n;
                g = v;
                b = m;
                break;
            case 2:
                r = m;
                g = v;
                b = n;
                break;
            case 3:
                r = m;
                g = n;
                b = v;
                break;
            case 4:
                r = n;
                g = m;
                b = v;
                break;
            case 5:
                r = v;
                g = m;
                b = n;
                break;
            default:
                r = 0;
                g = 0;
                b = 0;
                break;
        }
    }

    /// <summary>
    /// Ties resolve toward b or g, which makes no difference because the tied values are equal.
    /// </summary>
    private static float GetMaxColorValue(float r, float g, float b)
    {
        if (r > g)
        {
            if (r > b)
            {
                return r;
            }
            else
            {
                return b;
            }
        }
        else if (g > b)
        {
            return g;
        }
        else
        {
            return b;
        }
    }

    private static float GetMinColorValue(float r, float g, float b)
    {
        if (r < g)
        {
            if (r < b)
            {
                return r;
            }
            else
            {
                return b;
            }
        }
        else if (g < b)
        {
            return g;
        }
        else
        {
            return b;
        }
    }
}
