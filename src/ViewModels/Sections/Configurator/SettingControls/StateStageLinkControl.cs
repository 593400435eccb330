/*
 * Draws link buttons between one state's stages that merge a stage into the one before it or split
 * a multi-span stage in two. Each stage gets a grid with one row per span unit and a button at the
 * bottom of each row. The last row's button merges and the others split. The control grid is
 * placed directly in the shared grid at the stage's row, and every change edits the state's stage
 * list and then calls InvokeOnChange.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Properties;
using JalsaLix.Views;
using Image = System.Windows.Controls.Image;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageLinkControl : AbstractSettingControl
    {
        private State state;

        public StateStageLinkControl(
            Models.Configurator.Config.Config config,
            State state,
            ContentControl targetControl,
            System.Action onChangeAction
        ) : base(config, targetControl, onChangeAction)
        {
            this.state = state;
        }

        protected override List<ConfigItemInterface> GetItems()
        {
            return state.GetStages().ToList<ConfigItemInterface>();
        }

        protected override ContentControl GetContentControl(
            ConfigItemInterface item,
            Grid grid,
            int index
        )
        {
            var stage = (Stage)item;
            var controlGrid = new Grid();
            // One star row per span unit, so a stage spanning 3 gets three equal rows and up to
            // three buttons.
            for (int i = 0; i < stage.Span; i++)
            {
                var rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(1, GridUnitType.Star);
                controlGrid.RowDefinitions.Add(rowDefinition);

                // The first stage has no stage before it to merge into, so its merge button is
                // left out while its row is still added.
                if (state.GetStages().IndexOf(stage) == 0 && i == stage.Span - 1)
                {
                    continue;
                }

                Image image = new Image();
                image.Source = (System.Windows.Media.ImageSource)Application.Current.FindResource("LinkItems");
                image.VerticalAlignment = VerticalAlignment.Center;
                image.HorizontalAlignment = HorizontalAlignment.Center;
                image.Width = 10;
                image.Height = 20;
                // Copied so each click handler keeps its own row number, because the loop variable
                // is shared across iterations.
                var buttonIndex = i;
                // Add button with image preview
                var imageButton = new Button();
                imageButton.ToolTip = (buttonIndex == stage.Span - 1) ? Resources.SectionConfiguration_LinkControl_LinkStage : Resources.SectionConfiguration_LinkControl_SplitStage;
                imageButton.BorderBrush = System.Windows.Media.Brushes.Transparent;
                imageButton.Background = System.Windows.Media.Brushes.Transparent;
                imageButton.Style = (Style)Application.Current.FindResource("ButtonHoverTransparentStyles");
                imageButton.Content = image;
                imageButton.VerticalAlignment = VerticalAlignment.Bottom;
                imageButton.HorizontalAlignment = HorizontalAlignment.Center;
                // The negative bottom margin lets the icon hang over the row's lower edge.
                imageButton.Margin = new Thickness(0, 0, 0, -11);
                // The merge button is fully opaque, while split buttons are dimmed to 0.2.
                imageButton.Opacity = (buttonIndex == stage.Span - 1) ? 1 : 0.2;
                imageButton.Click += (object sender, RoutedEventArgs args) =>
                {
                    // The index parameter is taken as the stage's position in the state's stage
                    // list, and a merge adds to the entry just before it: spans [2,1] with the
                    // second merged become [3].
                    if (buttonIndex == stage.Span - 1)
                    {
                        // Merge stages
                        state.GetStages()[index - 1].Span += stage.Span;
                        state.GetStages().Remove(stage);
                    }
                    else
                    {
                        // Split stage
                        var oldSpan = stage.Span;
                        // Splitting at row k leaves this stage k+1 units and gives the copy the
                        // rest. For example, span 3 split at row 0 gives 1 and 2, and the copy is
                        // inserted before this stage.
                        stage.Span = buttonIndex + 1;
                        var newStage = stage.Duplicate();
                        newStage.Span = oldSpan - stage.Span;
                        state.GetStages().Insert(index, newStage);
                    }
                    InvokeOnChange();
                };

                controlGrid.Children.Add(imageButton);
                Grid.SetRow(imageButton, i);
            }

            grid.Children.Add(controlGrid);
            // Null is returned because the control grid has already been placed in the shared grid
            // at this stage's row.
            Grid.SetRow(controlGrid, GetRowFromGridIndex(GetGridIndexFromItemIndex(index)));
            Grid.SetRowSpan(controlGrid, 1);

            return null;
        }
    }
}
