/*
 * An immutable RGB triple that Segment copies channel by channel into its own serialized fields.
 */
namespace JalsaLix.Models.Device.Config;

public class Color
{
    public Color(int red, int green, int blue)
    {
        Red = red;
        Green = green;
        Blue = blue;
    }

    public int Red { get; }

    public int Green { get; }

    public int Blue { get; }
}
