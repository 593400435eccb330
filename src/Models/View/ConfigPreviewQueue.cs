/*
 * Renders preview images for stage parents one at a time through a single Simulator placed in the
 * given content control. Add records a request and calls Progress, which starts CaptureScreen only
 * while no capture is running. The capture callback clears isCapturing and calls Progress again,
 * so requests drain one after another. The newest request is always taken first, and the shared
 * finish action runs whenever a capture completes with nothing left waiting. SetConfig swaps the
 * base config for later captures and drops pending requests, while a capture already under way
 * still completes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Views.Items;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// When a screenshot is required, the requesting delegate creates an entry to append to this list.
    /// Creating a screenshot takes a certain amount of time and putting all requests in a queue means
    /// that they do not effect each other. (Multiple JS callbacks are sent at the same time)
    /// </summary>
    public class ConfigPreviewQueue
    {
        /// <summary>
        /// A list of requests to screenshot a config.
        /// </summary>
        private List<ConfigPreviewQueueEntry> entries = new();

        /// <summary>
        /// A content control in which the simulator is displayed.
        /// </summary>
        private ContentControl targetControl;

        /// <summary>
        /// The standard display of the simulator (default config)
        /// </summary>
        private Configurator.Config.Config config;

        /// <summary>
        /// The simulator instance, keep it here.
        /// </summary>
        private Simulator simulator;

        /// <summary>
        /// Currently capturing?
        /// When there are entries in the queue and this is true, nothing happens. This is to avoid screenshot overlaps due to async handling.
        /// </summary>
        private bool isCapturing = false;

        /// <summary>
        /// A callback function to be executed after the queue has been executed and all items in the queue have been processed.
        /// </summary>
        private Action? finishAction;

        /// <summary>
        /// The simulator is created once here and reused for every capture; only its config changes
        /// between requests.
        /// </summary>
        public ConfigPreviewQueue(ContentControl targetControl, Configurator.Config.Config initialConfig, Action finishAction)
        {
            this.finishAction = finishAction;

            this.targetControl = targetControl;
            this.config = initialConfig;

            simulator = new Simulator(config, false, false);
            // Placing the simulator in the target control makes it part of the displayed UI for
            // all captures.
            targetControl.Content = simulator;
        }

        /// <summary>
        /// Request to take a screenshot of the simulator given the pin combination from the pattern given. Also execute a 
        /// method after that for your own processes to follow.
        /// </summary>
        /// <param name="stagesParent"></param>
        /// <param name="finishAction"></param>
        public void Add(StagesParentInterface stagesParent, Action? finishAction = null)
        {
            // If there is a queue entry for the same stages parent, update the finish action.
            foreach (ConfigPreviewQueueEntry queueEntry in entries)
            {
                // Reference equality: only the same stages parent object matches, not an equal
                // one.
                if (queueEntry.StagesParent == stagesParent)
                {
                    // The older entry stays in the list but now carries the newest callback, so
                    // both captures of this parent invoke it.
                    queueEntry.FinishAction = finishAction;
                    break;
                }
            }

            // Now create a new queue entry anyway.
            entries.Add(new ConfigPreviewQueueEntry(stagesParent, finishAction));
            // If a capture is running this returns at once and the new entry waits.
            Progress();
        }

        /// <summary>
        /// Set the inital configuration when a preview image is created/re-created.
        /// This method clears out the entire queue pending for creating preview images.
        /// </summary>
        /// <param name="config"></param>
        public void SetConfig(Configurator.Config.Config config)
        {
            // Captures started after this use the new config; a capture already under way was
            // given its config when it started.
            this.config = config;
            this.entries.Clear();
            // We store the entries between the sessions here because we know that an ongoing capture can be running.
            // In this case, we want to finish the capture and start from where we left the queue afterwards(!). Thus, only on set, we clear everything.
        }

        /// <summary>
        /// Check, if the queue process can be triggered/called again.
        /// </summary>
        private void Progress()
        {
            // This guard keeps at most one capture running; the entry stays queued until the
            // running capture's callback calls Progress.
            if (isCapturing)
            {
                return;
            }

            if (entries.Count > 0)
            {
                // The last entry is taken, so requests are served newest first: with A then B
                // queued, B is captured before A.
                ConfigPreviewQueueEntry entry = entries[entries.Count - 1];
                entries.Remove(entry);
                CaptureScreen(entry);
            }
        }

        /// <summary>
        /// Capturing/Updating the queue main worker method.
        /// Has to be initialized in an async way because the JS side has to finish an update before our base64 BitmapImage
        /// conversion in the CaptureScreen function is correct.
        /// </summary>
        /// <param name="entry"></param>
        /// <exception cref="Exception"></exception>
        private void CaptureScreen(ConfigPreviewQueueEntry entry)
        {
            if (isCapturing)
            {
                // Progress checks isCapturing first, so reaching this means CaptureScreen was
                // called directly while a capture was running.
                throw new Exception("Already running");
            }

            isCapturing = true;

            // The callback is registered before SetConfig below, so it is in place when the new
            // config is applied; it moves onto the UI thread through the dispatcher before
            // capturing.
            simulator.OnNextCycleStart(
                    () => Application.Current.Dispatcher.Invoke(delegate
                        {
                            simulator.CaptureScreen(image => 
                            { 
                                entry.StagesParent.PreviewImage.SetBitmapImage(image);

                                System.Diagnostics.Trace.WriteLine("Done at:" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + "." + DateTime.Now.Millisecond.ToString() );
                                // Cleared before the callbacks run so that an Add made inside a
                                // finish action can start the next capture through Progress.
                                isCapturing = false;

                                entry.FinishAction?.Invoke();

                                // The shared finish action fires only when no further requests are
                                // waiting at this moment.
                                if (entries.Count == 0)
                                {
                                    finishAction.Invoke();
                                }
                                Progress();
                            });
                        }
                    )
            );
            simulator.SetConfig(config, entry.StagesParent.GetPreviewPinCombination());
        }
    }
}
