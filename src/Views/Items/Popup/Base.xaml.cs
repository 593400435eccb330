/*
 * Frames popup content in a bordered dialog with an optional title and a close icon. Construction
 * hides the language selector and records what to restore later: the active section when one is
 * shown, otherwise the popup host's earlier content. Close runs the registered actions, detaches
 * the popup from its host, and then either reactivates that section or puts the earlier content
 * back.
 */
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.View;
using JalsaLix.Properties;
using JalsaLix.ViewModels;

namespace JalsaLix.Views.Items.Popup;

public partial class Base
{

    private AbstractSection? _currentSection;
    private ViewContext _context;
    private object? _previousPopupContent;
    private List<Action> onCloseActions = new();

    public Base(int width, int height, string? title, ViewContext context)
    {
        _context = context;
        InitializeComponent();
        LanguageSelector.GetInstance().View.Visibility = Visibility.Collapsed;
        SetWidth(width);
        if (title == null)
        {
            TitleLabel.Visibility = Visibility.Collapsed;
        }
        else
        {
            TitleLabel.Content = title;
        }
        // The cast requires the section host to hold either an AbstractSection or nothing.
        _currentSection = (AbstractSection?)context.SectionContext.GetContentControl().Content;
        if (_currentSection == null)
        {
            _previousPopupContent = context.PopupContentControl.Content;
        }
        else
        {
            _currentSection.Restore(context);
        }
        IconCloseButton.Click += (sender, args) => Close();
    }

    public void SetWidth(int width)
    {
        InnerBorder.Width = width;
    }

    public void OnClose(Action action)
    {
        onCloseActions.Add(action);
    }

    /// <summary>
    /// Actions run on every call, even when the popup is not attached. The parent must be a
    /// ContentControl for the cast below to succeed.
    /// </summary>
    public void Close()
    {
        onCloseActions.ForEach(action => action.Invoke());
        if (Parent == null)
        {
            return;
        }
        ((ContentControl)Parent).Content = null;
        if (_currentSection == null)
        {
            _context.PopupContentControl.Content = _previousPopupContent;
        }
        else
        {
            _currentSection.Activate(_context);
            // The language selector is shown again only in this branch.
            LanguageSelector.GetInstance().View.Visibility = Visibility.Visible;
        }
    }
    
    public void AddContent(UserControl control)
    {
        ContentStackPanel.Children.Add(control);
    }
}
