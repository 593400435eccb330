/*
 * Matches the four offered brightness levels to localized labels, index for index, and folds old
 * percentage values into those levels.
 */
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config;

public class Brightness
{
    // NOTE: brightness levels are actually percentage values from 20% to 100%, but for better understandble only these four levels will be used

    public static List<int> GetLevels()
    {
        return new List<int> { 25, 50, 75, 100 };
    }

    public static string GetLabelFromLevel(int level)
    {
        // A level that is not in the list, such as the 0 of the generators' dark filler stages,
        // gets the lowest level's label, as the brightness slider shows it at its minimum.
        int index = Math.Max(GetLevels().IndexOf(level), 0);
        return GetLabels()[index];
    }

    public static List<string> GetLabels()
    {
        return new List<string>
        {
            Resources.Brightness_Minimum,
            Resources.Brightness_Low,
            Resources.Brightness_High,
            Resources.Brightness_Maximum
        };
    }

    // NOTE: migrate values in range [20, 100] to valid brightness levels
    public static int GetMigratedLevel(double oldLevel)
    {
        // Each step of 20 below 100 moves one level down; for example, 45 gives (100-45)/20 =
        // 2.75, which truncates to 2 and returns level 50, and values above 100 clamp to level
        // 100.
        int index = (int)((100 - oldLevel) / 20);

        if (index < 0)
        {
            index = 0;
        }

        if (index >= GetLevels().Count)
        {
            return GetLevels()[0];
        }

        return GetLevels()[GetLevels().Count - 1 - index];
    }
}
