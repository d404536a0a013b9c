/*
 * Builds the Intellimatic's four programs of eight lines each and exposes every line as one byte
 * in the decoder's configuration. GetIntellimaticPrograms creates new program and line objects on
 * every call. A line object keeps only the decoder and its computed CV index, so each read or
 * write of Value goes through the decoder. A setter writes only when the value changes, and only
 * then raises PropertyChanged.
 */
using System.ComponentModel;
using System.Linq;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The Intellimatic's four programs of eight lines, one CV per line on page 12 (CV31):
    /// program p, line l at CV 257 + 8 * (p - 1) + (l - 1).
    /// </summary>
    public partial class ZendalixIntelliDrive
    {
        public IIntellimaticProgram[] GetIntellimaticPrograms()
        {
            return Enumerable.Range(1, 4).Select(number => (IIntellimaticProgram)new IntellimaticProgram(Decoder, (byte)number)).ToArray();
        }

        public class IntellimaticProgram : IIntellimaticProgram
        {
            public IntellimaticProgram(iDecoder decoder, byte number)
            {
                Number = number;
                Lines = Enumerable.Range(1, 8).Select(line => (IIntellimaticProgramLine)new IntellimaticProgramLine(decoder, number, (byte)line)).ToArray();
            }

            public byte Number { get; }

            public IIntellimaticProgramLine[] Lines { get; }
        }

        public class IntellimaticProgramLine : IIntellimaticProgramLine
        {
            private readonly iDecoder decoder;
            private readonly ushort index;

            public IntellimaticProgramLine(iDecoder decoder, byte program, byte number)
            {
                this.decoder = decoder;
                Number = number;
                index = (ushort)(257 + 8 * (program - 1) + number - 1);
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public byte Number { get; }

            public byte Value
            {
                // A configuration variable with no value yet reads as 0.
                get => decoder.GetConfigurationVariable(12, 0, index, eConfigurationVariableType.Byte).Value ?? 0;
                set
                {
                    // Because an unset variable reads as 0, assigning 0 to it returns here.
                    // Nothing is written, no event is raised, and the variable stays unset.
                    if (value == Value)
                        return;
                    decoder.GetConfigurationVariable(12, 0, index, eConfigurationVariableType.Byte).Value = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
                }
            }
        }
    }
}
