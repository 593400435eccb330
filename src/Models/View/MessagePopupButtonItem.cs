/*
 * Immutable pair of a button caption and the callback to run on press; both are fixed in the
 * constructor and never change.
 */
using System;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// MessagePopup: Create button bindings: Text that is shown on the button and the action callback function
    /// executed when the button has been pressed.
    /// </summary>
    public class MessagePopupButtonItem
    {
        public string Text { get; }

        public Action Action { get; }

        public MessagePopupButtonItem(string text, Action action)
        {
            Action = action;
            Text = text;
        }
    }

}
