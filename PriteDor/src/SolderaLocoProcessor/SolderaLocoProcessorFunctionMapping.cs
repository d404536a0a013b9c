/*
 * Binds one output line of a LocoProcessor to nine byte CVs of its decoder and exposes them
 * through the IFunctionMapping model. The constructor decodes the stored bit masks into the Ons
 * and Offs collections and the direction byte into the direction field. After that, the Direction
 * setter writes its CV at once, but changes to Ons and Offs reach the CVs only when
 * SetFunctionKeyConfigurationVariable runs, directly or through Truncate and Remove. Name lives
 * only in memory and falls back to the first physical output.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Sound;
using BrilaTorConfigurationVariable = BrilaTor.Models.Decoders.ConfigurationVariable;
using ConfigurationVariable = PriteDor.Models.ConfigurationVariable;

namespace SolderaLocoProcessor
{
    /// <summary>
    /// One mapping line of the loco processor: the keys that switch one LocoA output on or off and
    /// the direction it is bound to. Each line keeps nine CVs on page 6, bank 0, from CV 257 + 9 ×
    /// line: four for the on keys F0 to F28 (one bit each, F0 in bit 0 of the first), four for the
    /// off keys, one for the direction (0 both, 1 forwards, 2 backwards).
    /// </summary>
    public class SolderaLocoProcessorFunctionMapping : IFunctionMapping
    {
        private const byte Page = 6;
        private const byte Bank = 0;
        private const ushort FirstIndex = 257;
        /// <summary>
        /// The highest key a line stores: the four mask bytes hold 32 bits, but bits above F28 are
        /// neither read nor written.
        /// </summary>
        private const byte LastFunctionKey = 28;

        private eDirections? direction;
        private string name;

        public SolderaLocoProcessorFunctionMapping(LocoProcessor locoProcessor, eConnectorPhysical connector, int line)
        {
            LocoProcessor = locoProcessor;
            Index = line;
            // Index and the connector must be set before any CV is read, because the CV number
            // depends on Index and the CV's description text reads OutsPhysical[0].
            OutsPhysical.Add(connector);

            // The stored keys and direction become the line's state.
            foreach (var number in GetKeys(0))
            {
                var functionKey = LocoProcessor.Decoder.GetFunctionKey(number);
                // Keys the decoder does not offer are skipped, so a set bit for such a key is
                // absent from the collection and is cleared the next time the masks are written.
                if (functionKey != null)
                    Ons.Add(functionKey);
            }
            foreach (var number in GetKeys(4))
            {
                var functionKey = LocoProcessor.Decoder.GetFunctionKey(number);
                if (functionKey != null)
                    Offs.Add(functionKey);
            }
            // A CV without a value counts as 0. 1 gives Forwards, 2 gives Backwards, and every
            // other value, 0 and 3 alike, gives null for both directions. The field is set
            // directly, so construction neither writes the CV back nor raises PropertyChanged.
            var directionValue = GetConfigurationVariable(8).Value ?? 0;
            direction = directionValue == 1 ? eDirections.Forwards : directionValue == 2 ? eDirections.Backwards : (eDirections?)null;
        }

        public LocoProcessor LocoProcessor { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public int Index { get; private set; }

        public string Name
        {
            get => name ?? OutsPhysical[0].ToString();
            set
            {
                name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A line is in use while any key switches it on.
        /// </summary>
        public bool IsUsed => Ons.Count > 0;

        public bool HasDirection => true;

        public eDirections? Direction
        {
            get => direction;
            set
            {
                direction = value;
                // Many spellings of the enum collapse to 1 or 2, and anything else, null included,
                // to 0. The field keeps the value as given, so Up reads back as Up until the
                // object is built again, when it becomes Forwards.
                GetConfigurationVariable(8).Value = IsForwards(value) ? (byte)1 : IsBackwards(value) ? (byte)2 : (byte)0;
                OnPropertyChanged();
            }
        }

        public ConfigurationVariable[] DirectionCv => new[] { new ConfigurationVariable(GetConfigurationVariable(8), true) };

        public bool HasDriving => false;

        public bool? Driving
        {
            get => null;
            set { }
        }

        public ConfigurationVariable[] DrivingCv => null;

        public IFunctionMappingOns Ons { get; } = new FunctionKeys();

        public ConfigurationVariable[] OnsCv => GetConfigurationVariables(0, 4);

        public bool IsOnsMultiSelect => true;

        public bool HasOffs => true;

        public IFunctionMappingOffs Offs { get; } = new FunctionKeys();

        public ConfigurationVariable[] OffsCv => GetConfigurationVariables(4, 4);

        public IFunctionMappingOutsPhysical OutsPhysical { get; } = new Connectors();

        public eConnectorName[] PossibleOutsPhysical => OutsPhysical.GetList();

        public IFunctionMappingOutsLogical OutsLogical { get; } = new Connectors();

        public eConnectorName[] PossibleOutsLogical => new eConnectorName[0];

        public IFunctionMappingOutsSound OutsSound => null;

        public ISoundslot[] PossibleOutsSound => null;

        public ConfigurationVariable[] OutsCv => null;

        public IFunctionKey[] PossibleSwitchingFunctions => LocoProcessor.Decoder.GetFunctionKeys();

        public bool HasFunctionMappingInfo => false;

        public string FunctionMappingInfo => string.Empty;

        /// <summary>
        /// Writes the on and off keys into the line's CVs.
        /// </summary>
        public void SetFunctionKeyConfigurationVariable()
        {
            // Each call rewrites all eight mask bytes from the collections, so keys removed from
            // Ons or Offs are cleared in the CVs as well.
            SetKeys(0, Ons.GetList());
            SetKeys(4, Offs.GetList());
        }

        /// <summary>
        /// Drops the keys above F28, which the line cannot hold.
        /// </summary>
        public void Truncate()
        {
            foreach (var keys in new IList<IFunctionKey>[] { Ons, Offs })
            {
                // ToArray takes a snapshot first, because removing items while the Where query
                // still enumerates the same collection would throw.
                foreach (var functionKey in keys.Where(key => key.Number > LastFunctionKey).ToArray())
                    keys.Remove(functionKey);
            }
            SetFunctionKeyConfigurationVariable();
        }

        /// <summary>
        /// Clears the line: no keys, no direction.
        /// </summary>
        public void Remove()
        {
            Ons.Clear();
            Offs.Clear();
            // Goes through the property so that the direction CV is written as 0 and
            // PropertyChanged fires, unlike the direct field write in the constructor.
            Direction = null;
            SetFunctionKeyConfigurationVariable();
        }

        public int CompareTo(IFunctionMapping other)
        {
            return Index.CompareTo(other.Index);
        }

        private BrilaTorConfigurationVariable GetConfigurationVariable(int offset)
        {
            return LocoProcessor.Decoder.Decoder.GetConfigurationVariable(Page, Bank, (ushort)(FirstIndex + 9 * Index + offset), eConfigurationVariableType.Byte, $"{OutsPhysical[0]} Loco-Processor", null, 0);
        }

        private ConfigurationVariable[] GetConfigurationVariables(int offset, int count)
        {
            return Enumerable.Range(offset, count).Select(i => new ConfigurationVariable(GetConfigurationVariable(i), true)).ToArray();
        }

        private IEnumerable<byte> GetKeys(int offset)
        {
            for (byte number = 0; number <= LastFunctionKey; number++)
            {
                // Key n sits in mask byte n / 8 at bit n % 8, so F10 is bit 2 of the second byte.
                // The sequence is lazy and reads the CV again for each key, so the CVs are read
                // only when it is enumerated.
                if (((GetConfigurationVariable(offset + number / 8).Value ?? 0) & (1 << (number % 8))) != 0)
                    yield return number;
            }
        }

        private void SetKeys(int offset, byte[] numbers)
        {
            for (int i = 0; i < 4; i++)
            {
                byte mask = 0;
                // Builds each byte from zero and overwrites the CV: Ons of F0, F3 and F9 give 9,
                // 2, 0 and 0. Keys above F28 are filtered out, and a duplicate sets the same bit
                // again.
                foreach (var number in numbers.Where(n => n / 8 == i && n <= LastFunctionKey))
                    mask |= (byte)(1 << (number % 8));
                GetConfigurationVariable(offset + i).Value = mask;
            }
        }

        private static bool IsForwards(eDirections? value)
        {
            return value == eDirections.Forward || value == eDirections.FORWARD || value == eDirections.forward || value == eDirections.Forwards || value == eDirections.Up || value == eDirections.AnyVorwarts;
        }

        private static bool IsBackwards(eDirections? value)
        {
            return value == eDirections.Backward || value == eDirections.BACKWARD || value == eDirections.backward || value == eDirections.Backwards || value == eDirections.Reverse || value == eDirections.Down || value == eDirections.AnyRuckwarts;
        }

        private class FunctionKeys : ObservableCollection<IFunctionKey>, IFunctionMappingOns, IFunctionMappingOffs
        {
            /// <summary>
            /// One class serves as both the on and the off collection; GetList reduces it to key
            /// numbers for SetKeys.
            /// </summary>
            public byte[] GetList()
            {
                return this.Select(key => key.Number).ToArray();
            }
        }

        private class Connectors : ObservableCollection<eConnectorName>, IFunctionMappingOutsPhysical, IFunctionMappingOutsLogical
        {
            public eConnectorName[] GetList()
            {
                return this.ToArray();
            }
        }
    }
}
