/*
 * Wraps a combo box of sound items: the constructor fills it and sets the starting choice, callers
 * subscribe through OnChange and read the choice with GetSelectedIndex.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JalsaLix.Models.View;
using JalsaLix.Views.Items.Form;

namespace JalsaLix.Views.Items;

public partial class SoundSelect
{

    public SoundSelect(List<SoundSelectItem> items, int selectedIndex)
    {
        InitializeComponent();
        TheComboBox.ItemsSource = items;
        TheComboBox.SelectedIndex = selectedIndex;
    }
    
    public void OnChange(SelectionChangedEventHandler onChangeHandler)
    {
        TheComboBox.SelectionChanged += onChangeHandler;
    }
    
    public void TriggerOnChange()
    {
        // The removed and added lists are empty, so handlers must read the choice from the control
        // rather than from the event arguments.
        var args = new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new List<ComboBoxItem>(), new List<ComboBoxItem>());
        TheComboBox.RaiseEvent(args);
    }

    public int GetSelectedIndex()
    {
        return TheComboBox.SelectedIndex;
    }
}
