/*
 * Holds one pending preview request for ConfigPreviewQueue: the stages parent whose preview image
 * is set and the callback run after its capture.
 */
using System;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// An entry of the preview queue: the stages parent to create a preview snapshot for and an optional callback.
    /// </summary>
    public class ConfigPreviewQueueEntry
    {
        /// <summary>
        /// Any Pattern and Step (generic stagesParent) to create a preview from given the step/pattern could be coming
        /// from something else than the editor (e. g. the template gallery).
        /// </summary>
        public StagesParentInterface StagesParent { get; set; }
        /// <summary>
        /// Settable so the queue can replace the callback when the same stages parent is requested
        /// again; null means nothing runs.
        /// </summary>
        public Action? FinishAction { get; set; }

        public ConfigPreviewQueueEntry(StagesParentInterface stagesParent, Action? finishAction = null)
        {
            StagesParent = stagesParent;
            FinishAction = finishAction;
        }

    }

}
