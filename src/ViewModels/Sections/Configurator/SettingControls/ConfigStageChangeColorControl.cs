/*
 * Fills the colour column with one cell per stage. A cell can hold a square colour button (unless
 * the stage's effect is off) and a sound icon laid over it. Clicking the button opens a colour
 * picker in the view context's popup area. Saving writes the picked RGB values into the stage's
 * colour, repaints the button and fires the change callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;
using JalsaLix.Views.Items.Popup;
using JalsaLix.Views.Sections.Configurator;
using Color = JalsaLix.Models.Configurator.Config.Color;
using Image = System.Windows.Controls.Image;
using Base = JalsaLix.Views.Items.Popup.Base;
using LightEffectEnum = JalsaLix.Models.Device.Config.LightEffectEnum;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageChangeColorControl : AbstractSettingControl
    {
        /// <summary>
        /// Supplies the popup host that shows the picker and is passed to the popup frame.
        /// </summary>
        private ViewContext viewContext;
         
        public ConfigStageChangeColorControl(Config config, ContentControl targetControl, ViewContext viewContext, Action onChangeAction) 
            : base(config, targetControl, onChangeAction) {
            this.viewContext = viewContext;
        }

        protected override ContentControl? GetContentControl(ConfigItemInterface item, Grid grid, int index)
        {
            Stage stage = (Stage) item;
            
            ContentControl container = new ContentControl();
            Grid gridContent = new Grid();
            
            // Stages whose effect is off get no colour button, but their cell may still show the
            // sound icon.
            if (stage.LightEffectEnum != LightEffectEnum.OFF)
            {
                ColoredButton colorButton = new ColoredButton();
                colorButton.SetBackground(stage.GetColor());
              
                // Binding the width to the button's own ActualHeight keeps it square as the row
                // height changes with Span.
                Binding binding = new Binding("ActualHeight");
                binding.Source = colorButton;
                binding.Mode = BindingMode.OneWay;
                colorButton.SetBinding(FrameworkElement.WidthProperty, binding);
                
                colorButton.SetContent("");
                colorButton.VerticalAlignment = VerticalAlignment.Center;
                colorButton.HorizontalAlignment = HorizontalAlignment.Center;
                colorButton.OnClick(
                    (object sender, RoutedEventArgs args) =>
                    {
                        Base popup = new Base(420, 430, 
                            Properties.Resources.SectionConfigurator_SelectColorPopup_Title, this.viewContext);
                        
                        // The picker opens with the stage's current colour preselected.
                        SelectColorPopup selectColorView = new SelectColorPopup(stage.GetColor());
                        selectColorView.OnSave((object o, RoutedEventArgs eventArgs) =>
                        {
                            // With no selection nothing changes, but the popup still closes.
                            if (selectColorView.GetSelectedColor() != null)
                            {
                                Color color = selectColorView.GetSelectedColor();
                                // Copies the red, green and blue values onto the stage's colour
                                // through Set instead of assigning a new colour object.
                                stage.GetColor().Set(color.GetRed(), color.GetGreen(), color.GetBlue());
                                colorButton.SetBackground(stage.GetColor());
                                InvokeOnChange();
                            }
                            
                            popup.Close();
                        });
                        popup.AddContent(selectColorView);
                        
                        // Putting the popup into the shared popup control shows it and replaces
                        // any popup already shown there.
                        this.viewContext.PopupContentControl.Content = popup;
                    });
                gridContent.Children.Add(colorButton);
            }

            // The sound icon appears only when the stage has a sound ident and the device supports
            // sound.
            if (stage.SoundIdent != null && Config.GetDevice().HasSound)
            {
                Image imageSound = new Image()
                {
                    Source = (ImageSource)Application.Current.FindResource("IconVolume")
                };
                imageSound.MaxHeight = 20;
                imageSound.MaxWidth = 20;
                imageSound.HorizontalAlignment = HorizontalAlignment.Center;
                imageSound.VerticalAlignment = VerticalAlignment.Center;
                imageSound.Stretch = Stretch.Uniform;
                // The icon is added after the button and so lies on top of it. Turning off hit
                // testing lets clicks pass through to the button.
                imageSound.IsHitTestVisible = false;
                gridContent.Children.Add(imageSound);
            }
            
            container.Content = gridContent;
            return container;
        }
    }
}
