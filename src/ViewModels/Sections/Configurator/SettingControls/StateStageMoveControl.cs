/*
 * Shows, for each stage of one state, a cell with small arrow buttons that move that stage one
 * place earlier or later in the state's stage list. The base class gets the rows from GetItems and
 * builds each cell with GetContentControl. A click changes the state's live stage list in place
 * and then calls InvokeOnChange. Each button's target position is worked out when the cell is
 * built, and its click handler reuses that value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using System.Windows.Media;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageMoveControl : AbstractSettingControl
    {
        /// <summary>
        /// Stages are read from this state for display, and the buttons reorder this state's
        /// stages.
        /// </summary>
        private State state;

        public StateStageMoveControl(Config config, State state, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
            this.state = state;
        }

        /// <summary>
        /// ToList returns a copy, so IndexOf and Count in the button builders read a snapshot. The
        /// click handlers change the live list returned by GetStages.
        /// </summary>
        protected override List<ConfigItemInterface> GetItems()
        {
            return state.GetStages().ToList<ConfigItemInterface>();
        }

        /// <summary>
        /// The grid and index parameters are not used, because each button looks up the stage's
        /// position again. The two equal star rows split the cell height in half, one row per
        /// button.
        /// </summary>
        protected override ContentControl GetContentControl(ConfigItemInterface item, Grid grid, int index)
        {
            Stage stage = (Stage)item;

            ContentControl contentControl = new ContentControl();
            Grid subgrid = new Grid();
            subgrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            subgrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            AddMoveUpButton(subgrid, stage);
            AddMoveDownButton(subgrid, stage);
            contentControl.Content = subgrid;
            return contentControl;
        }

        /// <summary>
        /// The first stage gets no button, so index - 1 is never below 0. Example: with stages A,
        /// B, C, clicking on B (index 1) removes B and inserts it at 0, giving B, A, C.
        /// </summary>
        private void AddMoveUpButton(Grid grid, Stage stage)
        {
            int index = GetItems().IndexOf(stage);
            if (index == 0)
            {
                return;
            }

            Button button = CreateButton("IconArrowDown");
            button.Click += (object sender, RoutedEventArgs args) =>
            {
                // Remove runs before Insert, so the insert position counts within the list without
                // this stage.
                state.GetStages().Remove(stage);
                state.GetStages().Insert(index - 1, stage);
                InvokeOnChange();
            };
            grid.Children.Add(button);
            Grid.SetRow(button, 1);
        }

        /// <summary>
        /// The last stage gets no button, so index + 1 never goes past the end. Example: with A, B,
        /// C, clicking on A (index 0) removes A to leave B, C, then inserts at 1, giving B, A, C.
        /// </summary>
        private void AddMoveDownButton(Grid grid, Stage stage)
        {
            int index = GetItems().IndexOf(stage);
            if (index == GetItems().Count - 1)
            {
                return;
            }

            Button button = CreateButton("IconArrowUp");
            button.Click += (object sender, RoutedEventArgs args) =>
            {
                state.GetStages().Remove(stage);
                state.GetStages().Insert(index + 1, stage);
                InvokeOnChange();
            };
            grid.Children.Add(button);
            Grid.SetRow(button, 0);
        }

        /// <summary>
        /// Builds a borderless, transparent button around a centred 10 by 10 icon. FindResource
        /// throws if either resource key is missing from the application resources.
        /// </summary>
        private Button CreateButton(string resourceName)
        {
            Image image = new Image();
            image.Source = (ImageSource)Application.Current.FindResource(resourceName);
            image.VerticalAlignment = VerticalAlignment.Center;
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Width = 10;
            image.Height = 10;

            Button button = new Button();
            button.BorderBrush = Brushes.Transparent;
            button.Background = Brushes.Transparent;
            button.Style = (Style)Application.Current.FindResource("ButtonHoverTransparentStyles");
            button.Content = image;
            button.VerticalAlignment = VerticalAlignment.Center;
            return button;
        }
    }
}
