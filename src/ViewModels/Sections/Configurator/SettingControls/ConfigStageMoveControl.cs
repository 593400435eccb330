/*
 * Builds, for each stage row, a two-row cell of arrow buttons that move the stage one place
 * earlier or later in the configuration's stage list. GetContentControl creates the grid, and each
 * Add method leaves out its button at the matching end of the list. CreateButton supplies the
 * shared transparent icon button. Each click edits Config.GetStages() in place and then calls
 * InvokeOnChange, so the view is rebuilt with fresh positions.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageMoveControl : AbstractSettingControl
    {
        public ConfigStageMoveControl(Models.Configurator.Config.Config config, ContentControl targetControl, System.Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        protected override ContentControl GetContentControl(
            ConfigItemInterface item,
            Grid grid,
            int index
        )
        {
            // Items are cast to Stage, so this control only works on lists of stages.
            var stage = (Stage)item;
            var content = new ContentControl();


            // Two equal star rows: the button that moves the stage later sits in row 0 and the one
            // that moves it earlier sits in row 1.
            var buttonGrid = new Grid();
            var rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            buttonGrid.RowDefinitions.Add(rowDefinition);

            rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            buttonGrid.RowDefinitions.Add(rowDefinition);

            AddMoveUpButton(buttonGrid, stage);
            AddMoveDownButton(buttonGrid, stage);

            content.Content = buttonGrid;

            return content;
        }

        private void AddMoveUpButton(Grid grid, Stage stage)
        {
            // The position is read from GetItems() when the cell is built but applied to
            // Config.GetStages() on click, so both must list the stages in the same order. The
            // first stage gets no button here.
            int stageIndex = GetItems().IndexOf(stage);
            if (stageIndex == 0) return;

            var button = CreateButton("IconArrowDown");

            button.Click += (object sender, RoutedEventArgs args) =>
            {
                // Remove then insert at position minus one: in [A,B,C] with C at 2, the list
                // becomes [A,C,B].
                Config.GetStages().Remove(stage);
                Config.GetStages().Insert(stageIndex - 1, stage);
                InvokeOnChange();
            };

            grid.Children.Add(button);
            Grid.SetRow(button, 1);
        }

        private void AddMoveDownButton(Grid grid, Stage stage)
        {
            int stageIndex = GetItems().IndexOf(stage);
            // The last stage gets no button here. With a single stage neither button is added.
            if (stageIndex == GetItems().Count - 1) return;

            var button = CreateButton("IconArrowUp");
            button.Click += (object sender, RoutedEventArgs args) =>
            {
                // After removal the list is one shorter, so inserting at position plus one puts
                // the stage after its old successor: [A,B,C] with A at 0 becomes [B,A,C].
                Config.GetStages().Remove(stage);
                Config.GetStages().Insert(stageIndex + 1, stage);
                InvokeOnChange();
            };
            grid.Children.Add(button);
            Grid.SetRow(button, 0);
        }

        /// <summary>
        /// Creates a 10 by 10 icon inside a borderless transparent button. FindResource throws if
        /// the named icon or style is missing from the application resources.
        /// </summary>
        private Button CreateButton(string resourceName)
        {
            Image image = new Image();
            image.Source = (ImageSource)Application.Current.FindResource(resourceName);
            image.VerticalAlignment = VerticalAlignment.Center;
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Width = 10;
            image.Height = 10;

            var imageButton = new Button();
            imageButton.BorderBrush = Brushes.Transparent;
            imageButton.Background = Brushes.Transparent;
            imageButton.Style = (Style)Application.Current.FindResource("ButtonHoverTransparentStyles");

            imageButton.Content = image;
            imageButton.VerticalAlignment = VerticalAlignment.Center;
            imageButton.HorizontalAlignment = HorizontalAlignment.Center;
            return imageButton;
        }
    }
}
