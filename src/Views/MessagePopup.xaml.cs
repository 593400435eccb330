/*
 * Builds a modal message box from a title, a text, an optional icon and a row of buttons, and
 * hosts it inside a Base popup that is placed into the shared popup content control. The
 * constructor only fills the controls. Show must run before the default OK button or Close is
 * used, because both call the popup field that Show assigns. Closing from either side runs the
 * registered close callbacks and clears the shown flag, so the same instance can be shown again.
 * The static factories build the control on the UI thread with an icon from the application
 * resources, so they can be called from background work.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using JalsaLix.Models.View;
using JalsaLix.Views.Items;
using JalsaLix.Views.Items.Popup;

namespace JalsaLix.Views;

public partial class MessagePopup
{
    /// <summary>
    /// Assigned in Show and null until then.
    /// </summary>
    private Base popup;
    /// <summary>
    /// Blocks a second Show while the popup is open; InvokeOnClose clears it.
    /// </summary>
    private bool shown;
    /// <summary>
    /// Runs in the order the callbacks were added and is never emptied, so every later close runs
    /// all of them again.
    /// </summary>
    private List<Action> onCloseActions = new List<Action>();
    public MessagePopup(string title, string text, ImageSource iconImageSource = null, List<MessagePopupButtonItem> buttonItems = null)
    {
        InitializeComponent();
        
        if (iconImageSource != null)
            IconImage.Source = iconImageSource;
        TitleLabel.Text = title;
        MessageTextBlock.Text = text;

        // A null list gets a single OK button whose action closes the hosting popup. An empty list
        // is kept as it is and leaves the popup with no buttons.
        if (buttonItems == null)
        {
            buttonItems = new List<MessagePopupButtonItem>();
            buttonItems.Add(new MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_OK, () =>
            {
                popup.Close();
            }));
        }
            
        // Buttons are appended left to right in the right-aligned row. The foreach variable is
        // captured fresh for each pass, so each click runs its own item's action.
        foreach (var item in buttonItems)
        {
            var button = new ButtonSmall();
            button.Margin = new Thickness(10, 0, 0, 0);
            button.MinWidth = 85;
            button.SetContent(item.Text);
            button.OnClick((sender, args) =>
            {
                item.Action();
            });
            ButtonStackPanel.Children.Add(button);
        }
    }

    public void Show()
    {
        Application.Current.Dispatcher.Invoke(() =>
        {
            // The whole body runs on the UI thread, so Show can be called from any thread. A
            // second call while shown throws before any state changes.
            if (shown)
                throw new Exception("Message Popup is already shown");
            
            shown = true;
            var context = JalsaLix.ViewModels.Section.GetInstance().Context;
            popup = new Base(780, 0, null, context);
            popup.AddContent(this);
            popup.OnClose(() =>
            {
                InvokeOnClose();
            });
            context.PopupContentControl.Content = popup;
        });
    }

    public void OnClose(Action action)
    {
        onCloseActions.Add(action);
    }

    private void InvokeOnClose()
    {
        shown = false;
        foreach (var action in onCloseActions)
        {
            action();
        }
    }

    public void Close()
    {
        // The hosting popup's close handler runs the close callbacks.
        Application.Current.Dispatcher.Invoke(() =>
        {
            popup.Close();
        });
    }
    
    public static MessagePopup createSuccessMessagePopup(string title, string text = null, List<MessagePopupButtonItem> buttonItems = null)
    {
        // FindResource throws if the icon key is not found in the application resources.
        return Application.Current.Dispatcher.Invoke(() => { return new MessagePopup(title, text, (ImageSource)Application.Current.FindResource("IconMessageSuccess"), buttonItems); });
    }
    
    public static MessagePopup createErrorMessagePopup(string title, string text = null, List<MessagePopupButtonItem> buttonItems = null)
    {
        return Application.Current.Dispatcher.Invoke(() => { return new MessagePopup(title, text, (ImageSource)Application.Current.FindResource("IconMessageError"), buttonItems); });
    }
    
    public static MessagePopup createQuestionMessagePopup(string title, string text = null, List<MessagePopupButtonItem> buttonItems = null)
    {
        return Application.Current.Dispatcher.Invoke(() => { return new MessagePopup(title, text, (ImageSource)Application.Current.FindResource("IconMessageQuestion"), buttonItems); });
    }
    
    public static MessagePopup createInformationMessagePopup(string title, string text = null, List<MessagePopupButtonItem> buttonItems = null)
    {
        return Application.Current.Dispatcher.Invoke(() => { return new MessagePopup(title, text, (ImageSource)Application.Current.FindResource("IconMessageInformation"), buttonItems); });
    }
    
    public static MessagePopup createAttentionMessagePopup(string title, string text = null, List<MessagePopupButtonItem> buttonItems = null)
    {
        return Application.Current.Dispatcher.Invoke(() => { return new MessagePopup(title, text, (ImageSource)Application.Current.FindResource("IconMessageAttention"), buttonItems); });
    }
}
