/*
 * Builds the stage structure column: a delete button and insert buttons for each stage, added
 * straight onto the shared grid. It returns null so the base places nothing. Each button changes
 * the Config's stage list and then fires the change callback. Insert buttons are offered only
 * while the stage count is below the maximum, and delete only while there is more than one stage.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.View;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Form;
using JalsaLix.Views.Items.Popup;
using Button = System.Windows.Controls.Button;
using Image = System.Windows.Controls.Image;

namespace JalsaLix.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageControl : AbstractSettingControl
    {   
        public ConfigStageControl(Config config, ContentControl targetControl, Action onChangeAction) 
            : base(config, targetControl, onChangeAction) {
            
        }

        /// <summary>
        /// Source of the pin combination for each new stage; subclasses may override it.
        /// </summary>
        protected virtual PinCombination GetNextFreePinCombination()
        {
            return Config.GetNextFreePinCombination();
        }
        
        protected override ContentControl? GetContentControl(ConfigItemInterface item, Grid grid, int index)
        {
            Stage stage = (Stage) item;

            // Built for every stage but used only when a delete button is created.
            Image imageClose = new Image();
            imageClose.Source = (ImageSource)Application.Current.FindResource("IconClose");
            imageClose.VerticalAlignment = VerticalAlignment.Center;
            imageClose.HorizontalAlignment = HorizontalAlignment.Center;
            imageClose.Width = 10;
            imageClose.Height = 10;
            
            // The extra button above the stack belongs only to the last item, which sits in the
            // top grid row. It is offered only while stages can still be added.
            if (index == GetItems().Count - 1 && GetItems().Count != Config.GetMaximumStages())
            {
                Image imageNew = new Image();
                imageNew.Source = (ImageSource)Application.Current.FindResource("IconNewActive");
                imageNew.VerticalAlignment = VerticalAlignment.Center;
                imageNew.HorizontalAlignment = HorizontalAlignment.Center;
                imageNew.Width = 10;
                imageNew.Height = 10;

                ButtonSmall insertButtonAbove = new ButtonSmall();
                insertButtonAbove.SetContent(imageNew);
                insertButtonAbove.VerticalAlignment = VerticalAlignment.Top;
                // The negative top margin lifts the button so it straddles the boundary between
                // rows. The span of 2 covers both rows.
                insertButtonAbove.Margin = new Thickness(0, -11, 0, 0);
                insertButtonAbove.OnClick((object sender, RoutedEventArgs args) =>
                {
                    // Inserts at index GetItems().Count. With the stages as the items this appends
                    // the stage, which puts it in the top display row.
                    Config.GetStages().Insert(GetItems().Count, new Stage(GetNextFreePinCombination()));
                    InvokeOnChange();
                });
                grid.Children.Add(insertButtonAbove);
                // The last item has grid index 0, so this is row 1 - 1 = 0, the spacer row.
                Grid.SetRow(insertButtonAbove, GetRowFromGridIndex(GetGridIndexFromItemIndex(index)) - 1);
                Grid.SetRowSpan(insertButtonAbove, 2);
            }
            
            // Delete is offered only when more than one stage exists, so this control never
            // empties the list.
            if (GetItems().Count > 1)
            { 
                Button delete = new Button();
                delete.BorderBrush = Brushes.Transparent;
                delete.Background = Brushes.Transparent;
                delete.Style = (Style)Application.Current.FindResource("ButtonHoverTransparentStyles");
                
                delete.Content = imageClose;
                delete.VerticalAlignment = VerticalAlignment.Center;
                delete.Click += (object sender, RoutedEventArgs args) =>
                {
                    // Removes the stage by reference; the owner's callback then handles the list
                    // change.
                    Config.GetStages().Remove(stage);
                    InvokeOnChange();
                };
                grid.Children.Add(delete);
                Grid.SetRow(delete, GetRowFromGridIndex(GetGridIndexFromItemIndex(index)));
            }
            
            if (GetItems().Count != Config.GetMaximumStages())
            {
                Image imageNew = new Image();
                imageNew.Source = (ImageSource)Application.Current.FindResource("IconNewActive");
                imageNew.VerticalAlignment = VerticalAlignment.Center;
                imageNew.HorizontalAlignment = HorizontalAlignment.Center;
                imageNew.Width = 10;
                imageNew.Height = 10;

                ButtonSmall insertButtonUnder = new ButtonSmall();
                insertButtonUnder.SetContent(imageNew);
                insertButtonUnder.VerticalAlignment = VerticalAlignment.Top;
                insertButtonUnder.Margin = new Thickness(0, -11, 0, 0);
                insertButtonUnder.OnClick((object sender, RoutedEventArgs args) =>
                {
                    // Inserting at the stage's own index pushes it up by one, so the new stage
                    // shows directly below it. For example, [A,B,C] with "under" clicked on B
                    // becomes [A,N,B,C], displayed top-down as C,B,N,A.
                    Config.GetStages().Insert(index, new Stage(GetNextFreePinCombination()));
                    InvokeOnChange();
                });
                grid.Children.Add(insertButtonUnder);
                // Placed in the separator row just below the item's content row.
                Grid.SetRow(insertButtonUnder, GetRowFromGridIndex(GetGridIndexFromItemIndex(index)) + 1);
                // Item 0 is the bottom row, and its separator is the grid's last row, so there is
                // no second row to span.
                if (index != 0)
                {
                    Grid.SetRowSpan(insertButtonUnder, 2);
                }
            }

            // Null tells Build to add nothing, because every element is already on the grid.
            return null;
        }
    }
}
