/*
 * Hosts a WebView2 page that simulates a device and drives it with device configs sent through
 * window.postMessage. SetConfig turns a configurator config into a device config, serializes it,
 * and posts it only when the text differs from the last one posted. The page answers with
 * messages. On SIMULATOR_READY the cache is cleared and the stored config is sent again. On
 * CYCLE_START the queued one-shot actions run, the sound stops if muted, and otherwise the first
 * state's sound starts in a loop. CaptureScreen takes a PNG of the page through the DevTools
 * protocol.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using JalsaLix.Models.Configurator.Config;
using JalsaLix.Models.Configurator.Config.Generators;
using JalsaLix.Models.Device.Config;
using JalsaLix.Models.Utilities;
using JalsaLix.Models.View;
using Color = JalsaLix.Models.Device.Config.Color;
using State = JalsaLix.Models.Device.Config.State;
using Config = JalsaLix.Models.Configurator.Config.Config;
using DeviceConfig = JalsaLix.Models.Device.Config.Config;
using Sound = JalsaLix.Models.Configurator.Config.Sound;

namespace JalsaLix.Views.Items
{
    public partial class Simulator : UserControl
    {
        private WebView2 webView2;
        private bool showAllStates;
        private Config Config { get; set; }
        private PinCombination pinCombination;
        public bool IsMuted { get; set; } = true;
        private WaveOutEvent soundPlayer = new WaveOutEvent();
        private bool hasSoundPlayerStarted;
        private CancellationTokenSource cancellationTokenSource;
        private DeviceConfig activeDeviceConfig;
        private string lastDeviceConfigString;
        private DateTime start;
        private bool animateLightEffects;

        /// <summary>
        /// InitializeAsync is not awaited, so the message handler is attached only once the browser
        /// core is ready. A config stored before then still reaches the page when it reports
        /// SIMULATOR_READY.
        /// </summary>
        public Simulator(Config config = null, bool showAllStates = false, bool animateLightEffects = true)
        {
            this.start = DateTime.Now;
            this.animateLightEffects = animateLightEffects;
            this.showAllStates = showAllStates;
            this.Config = config;
            InitializeComponent();
            WebView2Template template = new WebView2TemplateSimulator().Get();
            this.webView2 = new WebView2(template);
            this.Content = this.webView2;
            WebView2Helper.HideTemporaryDirectory();
            this.webView2.Margin = new Thickness(0, 0, 10, 5);
            this.InitializeAsync();
        }

        private async void InitializeAsync()
        {
            await this.webView2.WebView.EnsureCoreWebView2Async();

            this.webView2.WebView.CoreWebView2.WebMessageReceived += (sender, args) =>
            {
                TimeSpan duration = DateTime.Now.Subtract(this.start);
                if (args.WebMessageAsJson.Contains("SIMULATOR_READY"))
                {
                    Trace.WriteLine("Simulator ready after " + (int)duration.TotalSeconds + "." + duration.Milliseconds.ToString("D3") + "s");
                    // Clearing the cached string keeps SetConfig's duplicate check from skipping
                    // the post, so a freshly loaded page always receives the config, even when it
                    // is unchanged.
                    this.lastDeviceConfigString = null;
                    this.SetConfig(this.Config, this.pinCombination);
                }
                
                if (args.WebMessageAsJson.Contains("CYCLE_START"))
                {
                    // Each queued action runs exactly once, at the first cycle start after it was
                    // added, because the list is emptied straight after.
                    foreach (Action action in this.onNextCycleStartActions)
                    {
                        action();
                    }
                    this.onNextCycleStartActions.Clear();
                    
                    // Muting does not stop the sound at once. The playing sound is stopped at the
                    // next cycle start.
                    if (this.hasSoundPlayerStarted && this.IsMuted)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            this.soundPlayer.Stop();
                            this.hasSoundPlayerStarted = false;
                        });
                    }
                
                    // A sound starts only when a pin combination is set, a single state is shown
                    // rather than all states, sound is unmuted, nothing is playing and at least
                    // one state exists. Only the first state's sound is used.
                    if (this.pinCombination != null && !this.showAllStates && !this.IsMuted && !this.hasSoundPlayerStarted && this.activeDeviceConfig.States.Count > 0)
                    {
                        State state = this.activeDeviceConfig.States[0];
                        // Only the default sounds have wav files here, so a custom tone is not
                        // played.
                        if (state.Sound != null && state.Sound.DefaultIdent != null && Sound.GetDefaultFromIdent(state.Sound.DefaultIdent) is Sound sound)
                        {
                            Stream soundStream = Application.GetResourceStream(sound.GetUri()).Stream;
                            WaveFileReader waveFileReader = new WaveFileReader(soundStream);
                            this.soundPlayer.Init(new LoopedWaveStream(waveFileReader));
                            // The loudness percentage becomes a player volume from 0 to 1. For
                            // example, 50 gives 0.5f.
                            this.soundPlayer.Volume = (float) (SoundLoudness.GetPercentage(state.Sound.LoudnessEnum) / 100d);
                            this.hasSoundPlayerStarted = true;
                            this.soundPlayer.Play();
                            this.cancellationTokenSource = new CancellationTokenSource();
                            // A stop, whether manual or timed, cancels the token. A pending timed
                            // stop is then cancelled and its continuation, which needs the delay
                            // to run to completion, is skipped. The handler then removes itself and
                            // closes this sound's reader and stream; a stop reported after a newer
                            // sound has started playing is left to that sound's handlers.
                            EventHandler<StoppedEventArgs> onStopped = null;
                            onStopped = (o, eventArgs) =>
                            {
                                if (this.soundPlayer.PlaybackState != PlaybackState.Stopped)
                                {
                                    return;
                                }
                                this.soundPlayer.PlaybackStopped -= onStopped;
                                this.cancellationTokenSource.Cancel();
                                waveFileReader.Close();
                                soundStream.Close();
                            };
                            this.soundPlayer.PlaybackStopped += onStopped;
                            if (state.Sound.LengthEnum != SoundLengthEnum.ENDLESS)
                            {
                                // A finite length stops the looped sound after that many seconds.
                                // For example, if GetSeconds gives 5, the delay is 5000 ms.
                                Task.Delay(SoundLength.GetSeconds(state.Sound.LengthEnum) * 1000, this.cancellationTokenSource.Token).ContinueWith(task =>
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        this.soundPlayer.Stop();
                                    });
                                }, TaskContinuationOptions.OnlyOnRanToCompletion);
                            }
                        }   
                    }
                }
            };
        }

        /// <summary>
        /// Filled by OnNextCycleStart and drained at each CYCLE_START message.
        /// </summary>
        private List<System.Action> onNextCycleStartActions = new List<System.Action>();
        
        /// <summary>
        /// The given config is stored unchanged, so a null config stays null for later resends.
        /// Only the device config sent to the page is built from the demo config.
        /// </summary>
        public void SetConfig(Config config, PinCombination pinCombination = null)
        {
            this.pinCombination = pinCombination;
            this.Config = config;
            
            if (config == null)
            {
                config = (new Empty()).GenerateDemo();
            }

            // Stopping here means the new state's sound starts fresh at the next cycle start.
            if (this.hasSoundPlayerStarted)
            {
                this.soundPlayer.Stop();
                this.hasSoundPlayerStarted = false;
            }

            this.activeDeviceConfig = config.ToDeviceSimulatorConfig(this.showAllStates, pinCombination, animateLightEffects);
            string deviceConfigString = this.activeDeviceConfig.Stringify();

            // An identical config is not posted again, but the sound has already been stopped and
            // restarts at the next cycle start if the conditions allow.
            if (this.lastDeviceConfigString == deviceConfigString)
            {
                return;
            }

            this.lastDeviceConfigString = deviceConfigString;
            
            Application.Current.Dispatcher.Invoke(() =>
            {
                // SerializeObject turns the JSON text into a quoted JavaScript string literal, so
                // the page receives the config as one string message.
                this.webView2.WebView.ExecuteScriptAsync("window.postMessage(" + JsonConvert.SerializeObject(deviceConfigString) + ")");
            });
        }

        public void OnNextCycleStart(System.Action action)
        {
            this.onNextCycleStartActions.Add(action);
        }

        /// <summary>
        /// This needs CoreWebView2, which exists only after InitializeAsync has finished. The
        /// callback runs after the await, once the image has been decoded.
        /// </summary>
        public async void CaptureScreen(System.Action<BitmapImage> action)
        {
            dynamic param = new JObject();
            param.format = "png";
            param.fromSurface = true;
            param.captureBeyondViewport = false;

            dynamic result = await this.webView2.WebView.CoreWebView2.CallDevToolsProtocolMethodAsync("Page.captureScreenshot", param.ToString(Formatting.None));
            
            // The DevTools reply is JSON whose data field holds the PNG as base64. It is decoded
            // into a memory stream that the BitmapImage reads from.
            MemoryStream stream = new MemoryStream(Convert.FromBase64String((string) JObject.Parse(result).data));
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = stream;
            image.EndInit();
            
            action(image);
        }
    }
}
