/*
 * Shows each state's name as a button that opens an editing popup. A duplicate button is added
 * while the configuration is below its state limit. The popup's completion callback refreshes the
 * configurator section through its singleton and closes the popup. Duplication edits the state
 * list and calls InvokeOnChange. Rows are sized by span like the other state controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.Views;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Popup;
using Button = System.Windows.Controls.Button;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStateNameControl : AbstractSettingControl
    {
        /// <summary>
        /// Host for the popup, which is shown by assigning it to PopupContentControl.
        /// </summary>
        private ViewContext viewContext;

        public ConfigStateNameControl(Models.Configurator.Config.Config config, ContentControl targetControl, Models.View.ViewContext viewContext, System.Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
            this.viewContext = viewContext;
        }

        protected override ContentControl GetContentControl(
            ConfigItemInterface item,
            Grid grid,
            int index
        )
        {
            var state = (State)item;
            var content = new ContentControl();

            var controlPanel = new StackPanel();
            controlPanel.Orientation = Orientation.Horizontal;

            var nameSplitButton = new ButtonSmall();
            nameSplitButton.MaxWidth = 300;
            nameSplitButton.VerticalAlignment = VerticalAlignment.Center;
            nameSplitButton.SetContent(state.Name);
            nameSplitButton.OnClick((sender, args) =>
            {
                // 860 wide, so that beside the 220 px simulator and its 20 px margin the 575 px
                // state settings table fits within the popup's 20 px padding and border.
                var popup = new Views.Items.Popup.Base(860, 800, "", viewContext);
                // On completion the popup refreshes the configurator section directly rather than
                // through InvokeOnChange. It casts that section's content control to
                // Views.Sections.Configurator.Base and then closes itself.
                var control = new Views.Sections.Configurator.SetStatePopup(Config, state, () =>
                {
                    ((Views.Sections.Configurator.Base)Section.GetInstance().SectionConfigurator.contentControl).Update();
                    popup.Close();
                });
                popup.AddContent(control);
                // Showing the 860 by 800 popup replaces whatever the view context's popup area
                // held before.
                this.viewContext.PopupContentControl.Content = popup;
            });
            controlPanel.Children.Add(nameSplitButton);

            // Duplication is offered only while the state count is below GetMaximumStates, so this
            // button cannot push the count past the limit.
            if (Config.GetStates().Count < Config.GetMaximumStates())
            {
                Image image = new Image();
                image.Source = (ImageSource)Application.Current.FindResource("IconCopy");
                image.VerticalAlignment = VerticalAlignment.Center;
                image.HorizontalAlignment = HorizontalAlignment.Center;
                image.Width = 20;
                image.Height = 20;

                // Add button with image preview
                var imageButton = new Button();
                imageButton.ToolTip = Resources.SectionConfiguration_Duplicate_Tooltipp;
                imageButton.BorderBrush = Brushes.Transparent;
                imageButton.Background = Brushes.Transparent;
                imageButton.Style = (Style)Application.Current.FindResource("ButtonHoverTransparentStyles");
                imageButton.Content = image;
                imageButton.VerticalAlignment = VerticalAlignment.Center;
                imageButton.Margin = new Thickness(10, 0, 0, 0);

                imageButton.Click += (object sender, RoutedEventArgs args) =>
                {
                    // The position is looked up in the state list at click time, not taken from
                    // the grid index.
                    var index = Config.GetStates().IndexOf(state);
                    var newState = state.Duplicate(Config);
                    // The copy gets the next free pin combination rather than sharing the
                    // original's.
                    newState.PinCombination = Config.GetNextFreePinCombination();
                    // Inserting at the original's position places the copy before it: duplicating
                    // B in [A,B] gives [A,B',B].
                    Config.GetStates().Insert(index, newState);

                    InvokeOnChange();
                };

                controlPanel.Children.Add(imageButton);
            }

            content.Content = controlPanel;

            return content;
        }

        protected override GridLength GetGridRowHeight(int index)
        {
            // 80 units per span unit, as in the other state controls.
            return new GridLength(80 * GetItems()[GetItemIndexFromGridIndex(index)].Span);
        }
    }
}
