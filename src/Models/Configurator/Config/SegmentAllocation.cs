/*
 * Lists the four ways segments can be allocated, in the order offered to the user, and maps each
 * one to its resource name.
 */
using System;
using System.Collections.Generic;
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config
{
    public class SegmentAllocation
    {
        public static List<SegmentAllocationEnum> GetAll()
        {
            // Fill options come before disabled options, with top before bottom in each pair.
            return new List<SegmentAllocationEnum>
            {
                SegmentAllocationEnum.TOP_FILL,
                SegmentAllocationEnum.BOTTOM_FILL,
                SegmentAllocationEnum.TOP_DISABLED,
                SegmentAllocationEnum.BOTTOM_DISABLED
            };
        }

        public static string GetName(SegmentAllocationEnum segmentAllocationEnum)
        {
            // Each listed value has a name; a value outside these four throws instead of giving an
            // empty name.
            switch (segmentAllocationEnum)
            {
                case SegmentAllocationEnum.TOP_FILL:
                    return Resources.Device_SegmentAllocation_TopFill;
                case SegmentAllocationEnum.TOP_DISABLED:
                    return Resources.Device_SegmentAllocation_TopDisabled;
                case SegmentAllocationEnum.BOTTOM_FILL:
                    return Resources.Device_SegmentAllocation_BottomFill;
                case SegmentAllocationEnum.BOTTOM_DISABLED:
                    return Resources.Device_SegmentAllocation_BottomDisabled;
                default:
                    throw new Exception("Missing implementation");
            }
        }
    }
}
