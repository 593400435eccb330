/*
 * Defines the catalogue of supported light variants. Each has a name and article number from
 * resources, a segment count of 9 or 15, and a flag for a built-in siren. GetAll builds the list
 * fresh on every call, and the index, id, name and lookup helpers all walk it in the same order,
 * so their results line up position by position.
 */
using JalsaLix.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace JalsaLix.Models.Configurator.Config
{
    [DataContract]
    public class Device
    {
        [DataMember] public DeviceVariantEnum Variant { get; private set; }
        [DataMember] public string Name { get; private set; }
        [DataMember] public string ArtNr { get; private set; }
        /// <summary>
        /// Caps FILLING_LEVEL stages through Config.GetMaximumStages.
        /// </summary>
        [DataMember] public int SegmentCount { get; private set; }
        /// <summary>
        /// Config.GetUsedSounds collects sounds only when this is true.
        /// </summary>
        [DataMember] public bool HasSound { get; private set; }

        public Device(DeviceVariantEnum variant, string name, string artNr, int segmentCount, bool hasSound)
        {
            Variant = variant;
            HasSound = hasSound;
            SegmentCount = segmentCount;
            ArtNr = artNr;
            Name = name;
        }

        public static List<Device> GetAll()
        {
            // New instances are made on each call, so devices from separate calls are never the
            // same object; compare them by Variant.
            return new List<Device>
            {
                new Device(
                    DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN,
                    Resources.Device_Name_15SegmentsWithSiren,
                    Resources.Device_ArtNr_15SegmentsWithSiren,
                    15,
                    true
                    ),
                new Device(
                    DeviceVariantEnum.FIFTEEN_SEGMENTS,
                    Resources.Device_Name_15Segments,
                    Resources.Device_ArtNr_15Segments,
                    15,
                    false
                ),
                new Device(
                    DeviceVariantEnum.NINE_SEGMENTS_WITH_SIREN,
                    Resources.Device_Name_9SegmentsWithSiren,
                    Resources.Device_ArtNr_9SegmentsWithSiren,
                    9,
                    true
                ),
                new Device(
                    DeviceVariantEnum.NINE_SEGMENTS,
                    Resources.Device_Name_9Segments,
                    Resources.Device_ArtNr_9Segments,
                    9,
                    false
                )
            };
        }

        /// <summary>
        /// Returns the variant's position in GetAll; an unknown variant yields the count, 4, one
        /// past the last valid index.
        /// </summary>
        public static int GetIndex(DeviceVariantEnum deviceVariant)
        {
            int index = 0;
            foreach (Device device in GetAll())
            {
                if (device.Variant == deviceVariant)
                {
                    return index;
                }
                index++;
            }

            return index;
        }

        public static List<DeviceVariantEnum> GetIds()
        {
            return GetAll().ConvertAll(device => device.Variant);
        }

        public static List<string> GetNames()
        {
            List<string> result = new List<string>();
            GetAll().ForEach(device => { result.Add(device.Name); });

            return result;
        }

        public static DeviceVariantEnum DefaultVariant { get; set; } = DeviceVariantEnum.NINE_SEGMENTS;

        /// <summary>
        /// Returns a fresh Device for the variant, or null when the variant is not in the
        /// catalogue.
        /// </summary>
        public static Device? GetFromVariant(DeviceVariantEnum variant)
        {
            foreach (Device device in Device.GetAll())
            {
                if (device.Variant == variant)
                {
                    return device;
                }
            }

            return null;
        }
    }
}
