/*
 * Describes buzzer tones as immutable value objects: ten built-in tones come from GetDefaults, and
 * custom tones are built through the same constructor. Only the identifier and the numeric tone
 * parameters are data members, so the picture, preview sound URI and both description texts exist
 * only on objects built by the constructor. Built-in tones are recognised by identifier alone: the
 * lookups rebuild the default list on each call and compare Ident strings. The tone-mode helpers
 * give the selectable modes, their localized labels in matching order, and which frequency fields
 * each mode uses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Media;
using JalsaLix.Models.Device.Config;
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config
{
    /// <summary>
    /// Serialized by data contract; each get-only property marks its backing field as the member,
    /// so the serializer can write values back despite there being no setters.
    /// </summary>
    [DataContract]
    public class Sound
    {
        public const string IDENT_DEFAULT1 = "default-1";
        public const string IDENT_DEFAULT2 = "default-2";
        public const string IDENT_DEFAULT3 = "default-3";
        public const string IDENT_DEFAULT4 = "default-4";
        public const string IDENT_DEFAULT5 = "default-5";
        public const string IDENT_DEFAULT6 = "default-6";
        public const string IDENT_DEFAULT7 = "default-7";
        public const string IDENT_DEFAULT8 = "default-8";
        public const string IDENT_DEFAULT9 = "default-9";
        public const string IDENT_DEFAULT10 = "default-10";

        /// <summary>
        /// Key that matches a sound against the built-in list; a custom sound that reuses one of
        /// the default-N identifiers is treated as that built-in tone.
        /// </summary>
        [field: DataMember] public string Ident { get; }
        [field: DataMember] public int AfterRepeatPause { get; }
        [field: DataMember] public int RepeatCount { get; }
        /// <summary>
        /// Display text only and not serialized; in the defaults a "\n" splits a two-frequency
        /// label over two lines.
        /// </summary>
        public string FrequencyDescription { get; }
        [field: DataMember] public ToneModeEnum ToneModeEnum { get; }
        [field: DataMember] public int Frequency1 { get; }
        [field: DataMember] public int Frequency2 { get; }
        [field: DataMember] public int Frequency3 { get; }
        [field: DataMember] public int CyclePause { get; }
        [field: DataMember] public int HoldTime { get; }

        /// <summary>
        /// These three fields are not data members, so a deserialized Sound carries none of them;
        /// they are read only through the getter methods below.
        /// </summary>
        private ImageSource picture;
        private Uri uri;
        private string description;

        /// <summary>
        /// Stores every argument unchanged with no range checks; repeatCount and afterRepeatPause
        /// default to 0, which is also what every built-in tone uses.
        /// </summary>
        public Sound(string ident, ImageSource picture, Uri uri, string description, string frequencyDescription,
            ToneModeEnum toneModeEnum, int frequency1, int frequency2, int frequency3, int cyclePause, int holdTime,
            int afterRepeatPause = 0, int repeatCount = 0)
        {
            Ident = ident;
            HoldTime = holdTime;
            CyclePause = cyclePause;
            Frequency3 = frequency3;
            Frequency2 = frequency2;
            Frequency1 = frequency1;
            ToneModeEnum = toneModeEnum;
            this.description = description;
            FrequencyDescription = frequencyDescription;
            this.uri = uri;
            this.picture = picture;
            RepeatCount = repeatCount;
            AfterRepeatPause = afterRepeatPause;
        }

        /// <summary>
        /// True when the identifier matches any built-in tone, even if the other parameters differ.
        /// </summary>
        public bool IsDefaultSound()
        {
            return GetIndexFromDefault(this) != -1;
        }

        /// <summary>
        /// Returns the zero-based position in GetDefaults, so default-1 gives 0 and default-10
        /// gives 9, and gives -1 when nothing matches. A null subject Ident never matches and also
        /// gives -1.
        /// </summary>
        public static int GetIndexFromDefault(Sound subject)
        {
            var i = 0;
            foreach (var sound in GetDefaults())
            {
                if (sound.Ident.Equals(subject.Ident))
                {
                    return i;
                }

                i++;
            }

            return -1;
        }

        /// <summary>
        /// Returns a freshly built instance of the matching built-in tone, or null for an unknown
        /// or null identifier.
        /// </summary>
        public static Sound GetDefaultFromIdent(string ident)
        {
            foreach (var sound in GetDefaults())
            {
                if (sound.Ident.Equals(ident))
                {
                    return sound;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a new list of ten sounds on every call, so callers get separate instances each
        /// time. It needs the running WPF application, because each picture is looked up by key in
        /// its resources. List order defines the default indexes. Frequency2 is non-zero only for
        /// the SWEEP and ALTERNATE entries, which matches IsToneModeUsingFrequency2. Cycle pause
        /// and hold time are 0 throughout.
        /// </summary>
        public static List<Sound> GetDefaults()
        {
            return new List<Sound>
            {
                new Sound(
                    IDENT_DEFAULT1,
                    (ImageSource)Application.Current.FindResource("Sound1"),
                     new Uri("pack://application:,,,/Assets/Sounds/Ton1.wav", UriKind.Absolute),
                    Resources.Sound1_Name,
                    "2.7 kHz",
                    ToneModeEnum.PERMANENT, 2700, 0, 0, 0, 0
                ),
                new Sound(
                    IDENT_DEFAULT2,
                    (ImageSource)Application.Current.FindResource("Sound2"),
                    new Uri("pack://application:,,,/Assets/Sounds/Ton2.wav", UriKind.Absolute),
                    Resources.Sound2_Name,
                    "0.9 kHz",
                    ToneModeEnum.PERMANENT, 900, 0, 0, 0, 0
                ),
                new Sound(
                    IDENT_DEFAULT3,
                    (ImageSource)Application.Current.FindResource("Sound3"),
                    new Uri("pack://application:,,,/Assets/Sounds/Ton3.wav", UriKind.Absolute),
                    Resources.Sound3_Name,
                    "2.8 kHz",
                    ToneModeEnum.PULSE, 2100, 0, 4200, 0, 0
                ),
                new Sound(
                    IDENT_DEFAULT4,
                    (ImageSource)Application.Current.FindResource("Sound4"),
                    new Uri("pack://application:,,,/Assets/Sounds/Ton4.wav", UriKind.Absolute),
                    Resources.Sound4_Name,
                    "0.9 kHz",
                    ToneModeEnum.PULSE, 900, 0, 200, 0, 0
                ),
                new Sound(
                    IDENT_DEFAULT5,
                    (ImageSource)Application.Current.FindResource("Sound5"),
                    new Uri("pack://application:,,,/Assets/Sounds/Ton5.wav", UriKind.Absolute),
                    Resources.Sound5_Name,
                    "2.8 kHz",
                    ToneModeEnum.PULSE, 2646, 0, 200, 0, 0
                ),
                new Sound(
                    IDENT_DEFAULT6,
                    (ImageSource)Application.Current.FindResource("Sound6"),
                    new Uri("pack://application:,,,/Assets/Sounds/Ton6.wav", UriKind.Absolute),
                    Resources.Sound6_Name,
                    "0.9 kHz",
                    ToneModeEnum.PULSE, 900, 0, 10, 0, 0
                ),
                new Sound(
                    IDENT_DEFAULT7,
                    (ImageSource)Application.Current.FindResource("Sound7"),
                    new Uri("pack://application:,,,/Assets/Sounds/Ton7.wav", UriKind.Absolute),
                    Resources.Sound7_Name,
                    "2.8 kHz",
                    ToneModeEnum.PULSE, 2700, 0, 10, 0, 0
                ),
                new Sound(
                    IDENT_DEFAULT8,
                    (ImageSource)Application.Current.FindResource("Sound8"),
                    new Uri("pack://application:,,,/Assets/Sounds/Ton8.wav", UriKind.Absolute),
                    Resources.Sound8_Name,
                    "2.3 kHz-\n3.6 kHz",
                    ToneModeEnum.SWEEP, 2300, 3600, 5, 0, 0
                ),
                new Sound(
                    IDENT_DEFAULT9,
                    (ImageSource)Application.Current.FindResource("Sound9"),
                    new Uri("pack://application:,,,/Assets/Sounds/Ton9.wav", UriKind.Absolute),
                    Resources.Sound9_Name,
                    "2.6 kHz",
                    ToneModeEnum.PERMANENT, 2646, 0, 0, 0, 0
                ),
                new Sound(
                    IDENT_DEFAULT10,
                    (ImageSource)Application.Current.FindResource("Sound10"),
                    new Uri("pack://application:,,,/Assets/Sounds/Ton10.wav", UriKind.Absolute),
                    Resources.Sound10_Name,
                    "1.2 kHz -\n0.8 kHz",
                    ToneModeEnum.ALTERNATE, 1200, 800, 10, 0, 0
                ),
            };
        }

        public string GetDescription()
        {
            return description;
        }

        public ImageSource GetPicture()
        {
            return picture;
        }

        public Uri GetUri()
        {
            return uri;
        }

        /// <summary>
        /// The order must stay aligned with GetToneModeStrings, because entry i of one list labels
        /// entry i of the other.
        /// </summary>
        public static List<ToneModeEnum> GetToneModeEnums()
        {
            return new List<ToneModeEnum>
            {
                ToneModeEnum.PERMANENT,
                ToneModeEnum.PULSE,
                ToneModeEnum.RISING,
                ToneModeEnum.FALLING,
                ToneModeEnum.ALTERNATE,
                ToneModeEnum.SWEEP
            };
        }

        /// <summary>
        /// Localized labels, index-aligned with GetToneModeEnums.
        /// </summary>
        public static List<string> GetToneModeStrings()
        {
            return new List<string>
            {
                Resources.ToneMode_Permanent,
                Resources.ToneMode_Pulse,
                Resources.ToneMode_Rising,
                Resources.ToneMode_Falling,
                Resources.ToneMode_Alternate,
                Resources.ToneMode_Sweep,
            };
        }

        /// <summary>
        /// True for RISING, FALLING, ALTERNATE and SWEEP; PERMANENT and PULSE ignore Frequency2.
        /// </summary>
        public static bool IsToneModeUsingFrequency2(ToneModeEnum toneModeEnum)
        {
            return toneModeEnum != ToneModeEnum.PERMANENT && toneModeEnum != ToneModeEnum.PULSE;
        }

        /// <summary>
        /// Every mode except PERMANENT reads Frequency3; PULSE, for example, uses Frequency1 and
        /// Frequency3 but not Frequency2.
        /// </summary>
        public static bool IsToneModeUsingFrequency3(ToneModeEnum toneModeEnum)
        {
            return toneModeEnum != ToneModeEnum.PERMANENT;
        }
    }
}
