/*
 * A configurator colour stored scaled to full intensity: Set stretches the given RGB so that its
 * strongest channel reaches about 255, and the getters return these scaled values rather than the
 * constructor arguments. Duplicate copies the three ints, and SetFrom runs another colour's stored
 * values through Set again.
 */
using System.Runtime.Serialization;

namespace JalsaLix.Models.Configurator.Config;

[DataContract]
public class Color
{
    [DataMember] private int red;

    [DataMember] private int blue;

    [DataMember] private int green;

    public Color(int red, int green, int blue)
    {
        Set(red, green, blue);
    }

    public Color Duplicate()
    {
        return (Color)MemberwiseClone();
    }

    // NOTE: taken from https://stackoverflow.com/questions/23576204/convert-values-from-rgb-to-rgbw-for-led or https://stackoverflow.com/questions/40312216/converting-rgb-to-rgbw

    public void Set(int red, int green, int blue)
    {
        int r = 255 - red;
        int g = 255 - green;
        int b = 255 - blue;

        // w is 255 minus the largest channel, so 255 / (255 - w) is 255 divided by that largest
        // channel.
        int w = System.Math.Min(r, g);
        if (b < w)
        {
            w = b;
        }

        if (w == 255)
        {
            w = 0;
            green = red = blue = 0;
        }

        // Example: (128, 0, 128) gives w = 127 and factor 255/128, so it is stored as (255, 0,
        // 255); the predefined white (85, 85, 85) has factor 3 and becomes (255, 255, 255).
        if (w > 0)
        {
            red = (int)(255.0 / (255 - w) * red);
            green = (int)(255.0 / (255 - w) * green);
            blue = (int)(255.0 / (255 - w) * blue);
        }

        this.red = red;
        this.blue = blue;
        this.green = green;
    }

    public void SetFrom(Color color)
    {
        Set(color.red, color.green, color.blue);
    }

    public int GetRed()
    {
        return red;
    }

    public int GetGreen()
    {
        return green;
    }

    public int GetBlue()
    {
        return blue;
    }

    /// <summary>
    /// The first five entries are the default colours, and all eight go through the same scaling in
    /// Set.
    /// </summary>
    public static List<Color> GetPredefined()
    {
        return new List<Color>
        {
            GetDefaultRed(), GetDefaultYellowOrange(), GetDefaultGreen(), GetDefaultWhite(), GetDefaultBlue(),
            new(140, 125, 0), // yellow old
            new(128, 0, 128), // magenta old
            new(0, 128, 128) // cyan old
        };
    }

    public static Color GetDefaultBlue()
    {
        return new Color(0, 0, 255);
    }

    public static Color GetDefaultGreen()
    {
        return new Color(0, 255, 0);
    }

    public static Color GetDefaultRed()
    {
        return new Color(255, 0, 0);
    }

    public static Color GetDefaultYellowOrange()
    {
        return new Color(179, 77, 0);
    }

    public static Color GetDefaultWhite()
    {
        return new Color(85, 85, 85);
    }
}
