// Stands in for the SOLDERA ProgrammerBoard on the network, with one decoder on its track. One
// request line, one reply line: INFO, POWER n, RAILCOM 0|1, READ cv, WRITE cv value; answers are
// "OK [value]" or "ERR text". The decoder keeps its CV memory; CV 257-512 are paged by CV 31 and
// CV 32 as NMRA's indexed CVs are. Without RailCom, reads and writes go over the programming
// track; with RailCom they go over the main track and need its power (POWER above 0).
using System.Collections.Generic;

namespace Devices.ProgrammerBoard
{
    public class ProgrammerBoardDevice : TcpLineDevice
    {
        private readonly object sync = new object();
        private readonly Dictionary<int, byte> memory = new Dictionary<int, byte>();
        private int power;
        private bool railcom;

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
            string[] parts = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            lock (sync)
            {
                switch (parts[0].ToUpperInvariant())
                {
                    case "INFO":
                        return "OK SolderaProgrammerBoard 1.0";
                    case "POWER" when parts.Length == 2 && int.TryParse(parts[1], out int mode) && mode >= 0 && mode <= 2:
                        power = mode;
                        return "OK";
                    case "RAILCOM" when parts.Length == 2 && (parts[1] == "0" || parts[1] == "1"):
                        railcom = parts[1] == "1";
                        return "OK";
                    case "READ" when parts.Length == 2 && ushort.TryParse(parts[1], out ushort cv) && cv >= 1 && cv <= 1024:
                        if (railcom && power == 0)
                        {
                            return "ERR no track power";
                        }
                        return memory.TryGetValue(Key(cv), out byte value) ? "OK " + value : "ERR no answer";
                    case "WRITE" when parts.Length == 3 && ushort.TryParse(parts[1], out ushort cv) && cv >= 1 && cv <= 1024 && byte.TryParse(parts[2], out byte written):
                        if (railcom && power == 0)
                        {
                            return "ERR no track power";
                        }
                        memory[Key(cv)] = written;
                        return "OK";
                    default:
                        return "ERR unknown command";
                }
            }
        }
    }
}
