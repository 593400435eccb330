/*
 * An owner of stages whose picture can be previewed: a whole configuration or one state.
 */
using System.Collections.Generic;

namespace JalsaLix.Models.Configurator.Config
{
    public interface StagesParentInterface
    {
        PreviewImage PreviewImage { get; }

        List<Stage> GetStages();

        /// <summary>
        /// The pin combination the preview shows, or null for none.
        /// </summary>
        PinCombination GetPreviewPinCombination();
    }
}
