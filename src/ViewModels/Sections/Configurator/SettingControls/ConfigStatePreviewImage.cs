/*
 * Shows each state's preview image and keeps it current by registering an update callback on the
 * preview that reloads the bitmap. Both the image and the callback fetch the preview from the
 * configuration by state. Rows are sized 80 units per span unit.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Views;
using JalsaLix.Views.Items.Popup;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStatePreviewImage : AbstractSettingControl
    {
        public ConfigStatePreviewImage(Models.Configurator.Config.Config config, ContentControl targetControl, System.Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        protected override ContentControl GetContentControl(
            ConfigItemInterface item,
            Grid grid,
            int index
        )
        {
            var state = (State)item;
            var content = new ContentControl();

            var image = new Image();
            image.Source = Config.GetPreviewImageFromState(state).GetBitmapImage();
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.VerticalAlignment = VerticalAlignment.Center;
            content.Content = image;

            // The new source is set through Dispatcher.Invoke, so the assignment always runs on
            // the UI thread, whichever thread raises the update.
            Config.GetPreviewImageFromState(state).SetOnUpdate(() =>
                {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    image.Source = Config.GetPreviewImageFromState(state).GetBitmapImage();
                });
            }
            );
            return content;
        }

        protected override GridLength GetGridRowHeight(int index)
        {
            return new GridLength(80 * GetItems()[GetItemIndexFromGridIndex(index)].Span);
        }
    }
}
