// Stands in for the SOLDERA ProgrammerBoard on the network, with one decoder on its track. One
// request line, one reply line: INFO; POWER n (0 off, 1 and 2 main track on, 3 programming track
// only); READ cv and WRITE cv value on the programming track; POMREAD address cv (answered over
// RailCom) and POMWRITE address cv value on the main track, which need its power and the
// decoder's address. Answers are "OK [value]" or "ERR text". The decoder keeps its CV memory;
// CV 257-512 are paged by CV 31 and CV 32 as NMRA's indexed CVs are.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Devices.ProgrammerBoard
{
    public class ProgrammerBoardDevice : TcpLineDevice
    {
        private readonly object sync = new object();
        private readonly Dictionary<int, byte> memory = new Dictionary<int, byte>();
        private int power;

        public ProgrammerBoardDevice()
        {
            // A decoder as delivered: short address 3, CV 29 with 28/128 speed steps and analog mode.
            foreach (var cv in new Dictionary<ushort, byte> { [1] = 3, [7] = 1, [8] = 13, [17] = 192, [18] = 3, [29] = 6, [31] = 0, [32] = 255 })
            {
                memory[cv.Key] = cv.Value;
            }
        }

        /// <summary>
        /// Puts a value into the decoder's memory; cv31/cv32 select the page of CV 257-512.
        /// </summary>
        public void SetConfigurationVariable(ushort cv, byte value, byte cv31 = 0, byte cv32 = 0)
        {
            lock (sync)
            {
                memory[Key(cv, cv31, cv32)] = value;
            }
        }

        private int Key(int cv, byte cv31, byte cv32)
        {
            return cv >= 257 && cv <= 512 ? (cv31 << 24) | (cv32 << 16) | cv : cv;
        }

        private int Key(int cv)
        {
            return Key(cv, memory.TryGetValue(31, out byte cv31) ? cv31 : (byte)0, memory.TryGetValue(32, out byte cv32) ? cv32 : (byte)0);
        }

        protected override string Answer(int session, string line)
        {
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            ushort[] numbers = parts.Skip(1).Select(p => ushort.TryParse(p, out ushort n) ? n : (ushort)0).ToArray();
            bool pom = parts[0].StartsWith("POM", StringComparison.OrdinalIgnoreCase);
            int cv = numbers.Length > (pom ? 1 : 0) ? numbers[pom ? 1 : 0] : 0;
            lock (sync)
            {
                switch (parts[0].ToUpperInvariant())
                {
                    case "INFO" when numbers.Length == 0:
                        return "OK SolderaProgrammerBoard 1.0";
                    case "POWER" when numbers.Length == 1 && parts[1] == numbers[0].ToString() && numbers[0] <= 3:
                        power = numbers[0];
                        return "OK";
                    case "READ" when numbers.Length == 1:
                    case "POMREAD" when numbers.Length == 2:
                    case "WRITE" when numbers.Length == 2 && numbers[1] <= 255:
                    case "POMWRITE" when numbers.Length == 3 && numbers[2] <= 255:
                        if (cv < 1 || cv > 1024)
                        {
                            return "ERR wrong value";
                        }
                        if (pom && (power == 0 || power == 3 || numbers[0] != DecoderAddress()))
                        {
                            return "ERR no answer";
                        }
                        if (parts[0].ToUpperInvariant().EndsWith("WRITE"))
                        {
                            memory[Key(cv)] = (byte)numbers[numbers.Length - 1];
                            return "OK";
                        }
                        return memory.TryGetValue(Key(cv), out byte value) ? "OK " + value : "ERR no answer";
                    default:
                        return "ERR unknown command";
                }
            }
        }

        /// <summary>
        /// CV 29 bit 5 chooses the long address in CV 17/18 over the short one in CV 1.
        /// </summary>
        private int DecoderAddress()
        {
            byte Cv(int index) => memory.TryGetValue(index, out byte value) ? value : (byte)0;
            return (Cv(29) & 0x20) != 0 ? ((Cv(17) - 192) << 8) + Cv(18) : Cv(1);
        }
    }
}
