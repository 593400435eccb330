/*
 * How the filling-level wizard places its stages on the segments: filling from the top or the
 * bottom, or leaving the unused segments at the top or the bottom dark.
 */
namespace JalsaLix.Models.Configurator.Config
{
    public enum SegmentAllocationEnum
    {
        TOP_FILL = 0,
        BOTTOM_FILL = 1,
        TOP_DISABLED = 2,
        BOTTOM_DISABLED = 3
    }
}
