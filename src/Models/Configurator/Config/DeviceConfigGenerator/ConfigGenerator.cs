/*
 * Base class for turning a configurator config into a device config. A subclass supplies
 * CreateStateFromPinCombination for its mode. Generate either builds a single still state or walks
 * all pin combinations, converting each configurator state into device segments stage by stage. It
 * then reverses the segments for upside-down devices and flattens light effects when animation is
 * off. The public switches must be set before Generate is called.
 */
using System;
using System.Linq;

namespace JalsaLix.Models.Configurator.Config.DeviceConfigGenerator
{
    public abstract class ConfigGenerator
    {
        protected Config config;

        public bool IgnoreEmptyStates { set; get; } = true;
        public bool ShowAllStates { set; get; }
        public bool AnimateLightEffects { set; get; } = true;
        public bool IsPowerLimitationActive = false;
        public PinCombination PinCombination { set; get; }
        public bool IsUpsideDown { get; set; }

        protected ConfigGenerator(Config config)
        {
            this.config = config;
        }

        protected Models.Device.Config.Config Create()
        {
            return new Models.Device.Config.Config(config.GetDevice().SegmentCount, config.GetDevice().HasSound, config.IsUpsideDown, !ShowAllStates && !AnimateLightEffects);
        }

        public Models.Device.Config.Config Generate()
        {
            var deviceConfig = Create();
            // Without ShowAllStates and without a fixed PinCombination, only the state for
            // GetNonAnimatedPinCombination is built, with empty states allowed. A null result
            // leaves the device config without states.
            if (!ShowAllStates && this.PinCombination == null)
            {
                var configState = CreateStateFromPinCombination(GetNonAnimatedPinCombination(), false);
                if (configState != null)
                {
                    var devicestate = ToDeviceState(configState);
                    deviceConfig.States.Add(devicestate);
                }

                foreach (var deviceState in deviceConfig.States)
                {
                    ManipulateState(deviceState);
                }

                return deviceConfig;
            }

            foreach (var pinCombination in PinCombination.GetAll())
            {
                // A set PinCombination limits the walk to combinations that compare equal to it.
                // Otherwise every combination is tried, and empty ones are dropped when
                // IgnoreEmptyStates is set.
                if (this.PinCombination == null || this.PinCombination.Compare(pinCombination))
                {
                    var configState = CreateStateFromPinCombination(pinCombination, IgnoreEmptyStates);

                    if (configState != null)
                    {
                        var devicestate = ToDeviceState(configState);
                        ManipulateState(devicestate);
                        deviceConfig.States.Add(devicestate);
                    }
                }
            }
            return deviceConfig;
        }

        private Models.Device.Config.State ToDeviceState(State state)
        {
            var devicestate = new Models.Device.Config.State();
            foreach (var stage in state.GetStages())
            {
                // Each stage becomes Span identical segments, so a stage with span 3 fills three
                // segments. Stages whose light effect is off are drawn in default white.
                for (int i = 0; i < stage.Span; i++)
                {
                    Color color = stage.LightEffectEnum == Models.Device.Config.LightEffectEnum.OFF ? Color.GetDefaultWhite() : stage.GetColor();
                    ColorGenerator generator = new ColorGenerator(
                        color,
                        stage.GetBrightness(),
                        IsPowerLimitationActive
                    );
                    devicestate.Segments.Add(new Models.Device.Config.Segment(
                        generator.Generate(),
                        stage.LightEffectEnum,
                        (int)((stage.GetBrightness() / 100) * 255.0)
                    ));
                }
            }

            // A sound is attached only when a custom sound exists or the ident resolves to a
            // default sound, since SoundGenerator.GetFrom needs one of them.
            if (state.CustomSound != null || Sound.GetDefaultFromIdent(state.SoundIdent) != null)
            {
                devicestate.Sound = SoundGenerator.GetFrom(state).Generate();
            }
            return devicestate;
        }
        private void ManipulateState(Models.Device.Config.State state)
        {
            // Invert segments for upside-down devices
            if (IsUpsideDown)
            {
                state.Segments.Reverse();
            }

            // Disable dynamic lighting effects
            if (!AnimateLightEffects)
            {
                foreach (var segment in state.Segments)
                {
                    // Segments that are off stay off; every other effect becomes continuous.
                    if (segment.lightEffect != Models.Device.Config.LightEffectEnum.OFF)
                    {
                        segment.lightEffect = Models.Device.Config.LightEffectEnum.CONTINUOUS;
                    }
                }
            }
        }

        public abstract State CreateStateFromPinCombination(PinCombination pinCombination, bool ignoreEmptyStates = false);

        /// <summary>
        /// Returns a PinCombination for states which should not be dynamic. So first state of each stage, signal tower and filling level.
        /// </summary>
        protected virtual PinCombination GetNonAnimatedPinCombination()
        {
            return new PinCombination(true, true, true, true, true, true);
        }

        /// <summary>
        /// Returns white at brightness 0, which ColorGenerator turns into black device segments;
        /// the subclasses use it to fill unused segments.
        /// </summary>
        protected Stage GetEmptyStage()
        {
            var stage = new Stage(null);
            stage.GetColor().Set(255, 255, 255);
            stage.SetBrightness(0);
            return stage;
        }
    }
}
