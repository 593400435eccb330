/*
 * A single shared instance holds the view context and the six application sections, switches the
 * active section, and shows or hides a delayed loading indicator. Activate always restores the
 * previous section, clears any open popup, and then activates the new section against the same
 * Context, so Context must be assigned before the first Activate or loading call. The loading
 * indicator appears only after 200 ms, so work that calls HideLoadIndicator sooner never makes it
 * flash on screen.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.View;
using JalsaLix.Views;
using JalsaLix.Views.Items;

namespace JalsaLix.ViewModels
{
    internal class Section
    {
        private static Section _instance;
        /// <summary>
        /// Creates the instance on the first call; every later caller gets the same object and
        /// therefore the same Context and section references.
        /// </summary>
        public static Section GetInstance()
        {
            if (_instance == null)
            {
                _instance = new Section();
            }

            return _instance;
        }

        private Section() { }

        public ViewContext Context { get; set; }

        public Models.View.Section SectionDevice { get; set; }
        public Models.View.Section SectionNewFile { get; set; }
        public Models.View.Section SectionOpenFile { get; set; }
        public Models.View.Section SectionConfigurator { get; set; }
        public Models.View.Section SectionTemplates { get; set; }
        public Models.View.Section SectionLegalNotice { get; set; }

        public List<Models.View.Section> GetSections()
        {
            // A new list is built on each call in this fixed order; an entry is null until its
            // property has been assigned.
            return new List<Models.View.Section>()
            {
                SectionDevice, SectionNewFile, SectionOpenFile, SectionConfigurator, SectionTemplates, SectionLegalNotice
            };
        }

        public Models.View.Section ActiveSection { get; private set; }
        /// <summary>
        /// The order matters: the old section restores its state before the popup is cleared and
        /// the new one runs. Activating the section that is already active restores it and then
        /// activates it again.
        /// </summary>
        public void Activate(Models.View.Section section)
        {
            if (ActiveSection != null)
            {
                ActiveSection.Restore(Context);
            }

            Context.PopupContentControl.Content = null;

            ActiveSection = section;
            section.Activate(Context);
        }

        private CancellationTokenSource cancellationTokenSource;
        public void ShowLoadIndicator(String title)
        {
            // If HideLoadIndicator cancels within 200 ms, the delay ends as Canceled and
            // OnlyOnRanToCompletion skips the continuation, so nothing is shown.
            var cancellationTokenSource = this.cancellationTokenSource = new CancellationTokenSource();
            Task.Delay(200, cancellationTokenSource.Token).ContinueWith(task =>
            {
                Application.Current.Dispatcher.Invoke(delegate
                {
                    // This catches the case where the delay has already finished but Hide ran
                    // before the dispatcher executed this delegate, even if a later Show has
                    // replaced the token source since.
                    if (cancellationTokenSource.IsCancellationRequested || this.cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }
                    
                    Context.LoadIndicatorContentControl.Content = new LoadIndicator(title);
                });
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }
        public void HideLoadIndicator()
        {
            Application.Current.Dispatcher.Invoke(delegate
            {
                // The null check covers Hide being called before any Show.
                this.cancellationTokenSource?.Cancel();
                Context.LoadIndicatorContentControl.Content = null;
            });
            
        }
    }
}
