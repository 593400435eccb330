/*
 * Builds a dropdown of all device names with one variant preselected, and maps the chosen index
 * back to a device. GetSelected works only while Device.GetNames and Device.GetAll list devices in
 * the same order.
 */
using System.Collections.Generic;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Views.Items.Box;
using JalsaLix.Views.Items.Form;

namespace JalsaLix.ViewModels.Sections
{
    public class DeviceSelector
    {
        public Select View { get; }

        public DeviceSelector(DeviceVariantEnum selectedVariant = DeviceVariantEnum.DEFAULT)
        {
            List<SelectItem> selectItems = Models.Configurator.Config.Device.GetNames().ConvertAll(name => new SelectItem(name));

            // DEFAULT means no explicit choice. It is replaced by Device.DefaultVariant, which
            // GetInfoReceiver sets from a connected device.
            if (selectedVariant == DeviceVariantEnum.DEFAULT)
            {
                selectedVariant = Models.Configurator.Config.Device.DefaultVariant;
            }

            View = new Select(selectItems, Models.Configurator.Config.Device.GetIndex(selectedVariant));
        }

        public Models.Configurator.Config.Device GetSelected()
        {
            return Models.Configurator.Config.Device.GetAll()[View.GetSelectedIndex()];
        }
    }
}
