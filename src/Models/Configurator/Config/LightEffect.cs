/*
 * Maps device light effects to display strings for the configurator. GetIds fixes the order
 * offered to the user, with continuous first and off last. GetStrings translates that list entry
 * by entry, so index i in both lists names the same effect.
 */
using System;
using System.Collections.Generic;
using LightEffectDeviceConfig = JalsaLix.Models.Device.Config.LightEffectEnum;
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config
{
    public class LightEffect
    {
        public static String GetString(LightEffectDeviceConfig lightEffectEnum)
        {
            // Returns the resource text for each of the nine listed effects; any other value gives
            // null.
            switch (lightEffectEnum)
            {
                case LightEffectDeviceConfig.OFF:
                    return Resources.LightEffect_Off;
                case LightEffectDeviceConfig.FLASH_1_X:
                    return Resources.LightEffect_Flash_1x;
                case LightEffectDeviceConfig.FLASH_2_X:
                    return Resources.LightEffect_Flash_2x;
                case LightEffectDeviceConfig.FLASH_3_X:
                    return Resources.LightEffect_Flash_3x;
                case LightEffectDeviceConfig.ROTATE:
                    return Resources.LightEffect_Rotate;
                case LightEffectDeviceConfig.BLINK_1_HZ:
                    return Resources.LightEffect_Blink_1hz;
                case LightEffectDeviceConfig.BLINK_2_HZ:
                    return Resources.LightEffect_Blink_2hz;
                case LightEffectDeviceConfig.BLINK_3_HZ:
                    return Resources.LightEffect_Blink_3hz;
                case LightEffectDeviceConfig.CONTINUOUS:
                    return Resources.LightEffect_Continuous;
                default:
                    return null;
            }
        }

        public static List<LightEffectDeviceConfig> GetIds()
        {
            // Only these nine effects are offered, and their order here becomes the order of
            // GetStrings.
            return new List<LightEffectDeviceConfig> {
                LightEffectDeviceConfig.CONTINUOUS,
                LightEffectDeviceConfig.BLINK_1_HZ,
                LightEffectDeviceConfig.BLINK_2_HZ,
                LightEffectDeviceConfig.BLINK_3_HZ,
                LightEffectDeviceConfig.FLASH_1_X,
                LightEffectDeviceConfig.FLASH_2_X,
                LightEffectDeviceConfig.FLASH_3_X,
                LightEffectDeviceConfig.ROTATE,
                LightEffectDeviceConfig.OFF
            };
        }

        public static List<String> GetStrings()
        {
            List<LightEffectDeviceConfig> lightEffectDeviceConfigs = GetIds();
            List<string> result = new List<String>();
            // Labels are built in GetIds order, so a selected label index maps back to its effect
            // through the same index in GetIds.
            for (int i = 0; i < lightEffectDeviceConfigs.Count; i++)
            {
                result.Add(GetString(lightEffectDeviceConfigs[i]));
            }

            return result;
        }
    }
}
