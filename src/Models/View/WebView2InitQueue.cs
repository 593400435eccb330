/*
 * Declares two classes that have only empty parameterless constructors and hold no state or
 * behaviour.
 */
namespace JalsaLix.Models.View
{
    /// <summary>
    /// WebView2 engine queue to manage the mess of initialization
    /// </summary>
    public class WebView2InitQueue
    {
        public WebView2InitQueue()
        {

        }

    }

    public class WebView2InitQueueEntry
    {
        public WebView2InitQueueEntry()
        {
            
        }
    }

}
