/*
 * Stores which of six inputs are active as a list of six flags, addressed by 1-based pin number.
 * GetInteger packs the flags into a number from 0 to 63, with pin 1 as the lowest bit, and Compare
 * and the config's lookups use that number to tell combinations apart. GetAll enumerates every
 * combination in ascending integer order, and Duplicate makes an independent copy through a JSON
 * round trip.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using JalsaLix.Models.Utilities;

namespace JalsaLix.Models.Configurator.Config
{
    [DataContract]
    public class PinCombination
    {
        /// <summary>
        /// Always six entries, with index 0 holding pin 1; numbers outside 1 to 6 make the indexers
        /// below throw ArgumentOutOfRangeException.
        /// </summary>
        [DataMember] private List<bool> state = new List<bool>();

        public PinCombination(bool pin1, bool pin2, bool pin3, bool pin4, bool pin5, bool pin6)
        {
            this.state.Add(pin1);
            this.state.Add(pin2);
            this.state.Add(pin3);
            this.state.Add(pin4);
            this.state.Add(pin5);
            this.state.Add(pin6);
        }

        public static PinCombination CreateFrom(int number)
        {
            // Exactly one pin ends up active: CreateFrom(3) gives flags F,F,T,F,F,F and integer 4.
            var pinCombination = new PinCombination(false, false, false, false, false, false);
            pinCombination.SetIsActive(number, true);
            return pinCombination;
        }

        public bool IsActive(int number)
        {
            return this.state[number - 1];
        }

        public int GetActiveNumber()
        {
            // Returns the 1-based number of the first active pin, so pins 2 and 4 active gives 2;
            // with none active the loop runs out and 7 is returned.
            int number = 0;
            foreach (var active in this.state)
            {
                if (active)
                {
                    break;
                }

                number++;
            }

            return number + 1;
        }

        public void SetIsActive(int number, bool isActive)
        {
            this.state[number - 1] = isActive;
        }

        public void Toggle(int number)
        {
            this.state[number - 1] = !this.state[number - 1];
        }

        public void ToggleAll()
        {
            // Replaces the list with an inverted copy: pins 1 and 3 active, integer 5, becomes
            // integer 58.
            this.state = this.state.ConvertAll(delegate(bool value) { return !value; });
        }

        public bool Compare(PinCombination pinCombination)
        {
            return this.GetInteger() == pinCombination.GetInteger();
        }

        public int GetInteger()
        {
            return GetIntegerFrom(
                this.state[0],
                this.state[1],
                this.state[2],
                this.state[3],
                this.state[4],
                this.state[5]
            );
        }

        public List<Pin> GetActivePins(List<Pin> pins)
        {
            List<Pin> activePins = new List<Pin>();

            // Every pin passed in must be numbered 1 to 6, since IsActive indexes the six flags
            // directly.
            foreach (Pin pin in pins)
            {
                if (this.IsActive(pin.Number))
                {
                    activePins.Add(pin);
                }
            }

            return activePins;
        }

        public static int GetIntegerFrom(bool pin1, bool pin2, bool pin3, bool pin4, bool pin5, bool pin6)
        {
            // Pin n adds 2 to the power n-1, so pins 1, 3 and 6 give 1 + 4 + 32 = 37.
            return (pin1 ? 1 : 0)
                   + (pin2 ? 1 : 0) * 2
                   + (pin3 ? 1 : 0) * 4
                   + (pin4 ? 1 : 0) * 8
                   + (pin5 ? 1 : 0) * 16
                   + (pin6 ? 1 : 0) * 32;
        }

        public PinCombination Duplicate()
        {
            // Serialising and parsing gives the copy its own flag list, so toggling it leaves the
            // source alone.
            return PinCombination.Parse(this.Stringify());
        }

        private string Stringify()
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(PinCombination));
            return JSON.Stringify(serializer, this);
        }

        private static PinCombination Parse(string json)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(PinCombination));
            return (PinCombination)JSON.Parse(serializer, json);
        }

        public static List<PinCombination> GetAll()
        {
            List<PinCombination> pinCombinationList = new List<PinCombination>();

            // The innermost loop sets pin 1 and the sound loop sets pin 6, so entry i has integer
            // i, from 0 up to 63.
            for (int sound = 0; sound < 2; sound++)
            {
                for (int flash = 0; flash < 2; flash++)
                {
                    for (int pin4 = 0; pin4 < 2; pin4++)
                    {
                        for (int pin3 = 0; pin3 < 2; pin3++)
                        {
                            for (int pin2 = 0; pin2 < 2; pin2++)
                            {
                                for (int pin1 = 0; pin1 < 2; pin1++)
                                {
                                    pinCombinationList.Add(
                                        new PinCombination(
                                            pin1 != 0,
                                            pin2 != 0,
                                            pin3 != 0,
                                            pin4 != 0,
                                            flash != 0,
                                            sound != 0
                                        )
                                    );
                                }
                            }
                        }
                    }
                }
            }

            return pinCombinationList;
        }
    }
}
