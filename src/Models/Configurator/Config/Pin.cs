/*
 * Describes one device input pin, with a fixed number and name, an editable color and description,
 * and a display label.
 */
using System;
using System.Runtime.Serialization;
using JalsaLix.Properties;

namespace JalsaLix.Models.Configurator.Config
{
    [DataContract]
    public class Pin
    {
        [field: DataMember] public int Number { get; }
        [field: DataMember] public string Name { get; }
        [field: DataMember] public string Color { get; set; }
        [field: DataMember] public string Description { get; set; }

        public Pin(int number, string color, string name, string description)
        {
            Number = number;
            Name = name;
            this.Color = color;
            Description = description;
        }

        public bool IsAssignable() {
            // Pins 7 and 8 are never assignable; a PinCombination only has flags for pins 1 to 6.
            if (Number == 7 || Number == 8)
            {
                return false;
            }

            return true;
        }

        public string GetLabel()
        {
            // Resources.Pin_Label receives the number as argument 0 and the name as argument 1.
            return String.Format(Resources.Pin_Label, Number, Name);
        }
    }
}
