/*
 * Caches a rendered preview bitmap together with a key built from the config's orientation and its
 * parent's stages. A renderer calls NeedsUpdate, which clears the bitmap and stores the new key
 * when the key has changed. It then supplies the new image through SetBitmapImage, which fires the
 * registered update callback.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

using DataContractJsonSerializer = System.Runtime.Serialization.Json.DataContractJsonSerializer;
using JalsaLix.Models.Utilities;

namespace JalsaLix.Models.Configurator.Config
{
    /// <summary>
    /// Contains precalculated image and method to check if recalculation is needed.
    /// </summary>
    public class PreviewImage
    {
        private Config config;
        private StagesParentInterface parent;
        private BitmapImage? bitmapImage = null;
        private Action updateAction;
        private string updateHash; // used for caching

        public PreviewImage(Config config, StagesParentInterface parent)
        {
            this.parent = parent;
            this.config = config;
        }

        public PreviewImage Duplicate(StagesParentInterface parent = null)
        {
            // The copy keeps the same config and, unless another is given, parent references and
            // shares the bitmap object and cached key.
            return new PreviewImage(config, parent ?? this.parent)
            {
                bitmapImage = this.bitmapImage,
                updateHash = this.updateHash
            };
        }

        public BitmapImage? GetBitmapImage()
        {
            return bitmapImage;
        }

        public bool NeedsUpdate()
        {
            // Returns true only once per change: the new key is stored at once, so a second call
            // with no further edit returns false.
            string updateHash = this.GetUpdateHash();
            if (updateHash != this.updateHash)
            {
                this.bitmapImage = null;
                this.updateHash = updateHash;
                return true;
            }

            return false;
        }

        public void SetBitmapImage(BitmapImage? bitmapImage)
        {
            this.bitmapImage = bitmapImage;
            // The callback set with SetOnUpdate runs on every set, including a null image; with
            // none registered nothing runs.
            updateAction?.Invoke();
        }

        public void SetOnUpdate(Action action)
        {
            this.updateAction = action;
        }

        private string GetUpdateHash()
        {
            if (config.IsUpsideDown)
            {
                return $"POSITION_UPSIDE_DOWN{StringifyStages(parent.GetStages())}";
            }

            return $"POSITION_REGULAR{StringifyStages(parent.GetStages())}";
        }

        private string StringifyStages(List<Stage> stages)
        {
            // Serialises the whole stage list, so any change to a stored stage member changes the
            // key.
            DataContractJsonSerializer serializer =
                new DataContractJsonSerializer(typeof(List<Stage>));
            return JSON.Stringify(serializer, stages);

        }
    }
}
