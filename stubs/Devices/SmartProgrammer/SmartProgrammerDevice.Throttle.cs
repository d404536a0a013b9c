// Stands in for what the SmartProgrammer drives besides the track: the SUSI module's functions and
// the SmartTester's measurements of the decoder in it. It reports each state it is driven to.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Devices.SmartProgrammer
{
    public partial class SmartProgrammerDevice
    {
        // NMRA's default function mapping, CV33 (F0 forward) to CV46 (F12).
        private static readonly byte[] defaultFunctionMapping = { 1, 2, 4, 8, 2, 4, 8, 16, 4, 8, 16, 4, 8, 16 };

        /// <summary>The functions switched on in the SUSI module.</summary>
        public HashSet<int> SusiFunctions { get; } = new HashSet<int>();

        /// <summary>Each state the programmer is driven to, in words, as it is reached.</summary>
        public event Action<string> Reported;

        /// <summary>FUNCTION while the SUSI module is powered: the module switches it.</summary>
        private string SusiFunction(string[] request)
        {
            if (request[3] == "1")
            {
                SusiFunctions.Add(int.Parse(request[2]));
            }
            else
            {
                SusiFunctions.Remove(int.Parse(request[2]));
            }
            return "OK";
        }

        /// <summary>
        /// TESTER: the motor's revolutions per second (half the speed step of the decoder's address),
        /// then the PWM of its outputs AUX0 front, AUX0 rear, AUX1 to AUX8: 100 % where a function
        /// switched on maps to it in the decoder's NMRA function mapping (CV33 to CV46).
        /// </summary>
        private string Tester()
        {
            if (!IsTesterAttached || Configuration["IsTesterEnabled"] != "1")
            {
                return "ERR tester off";
            }

            var outputs = new int[10];
            if (!IsMainTrackOn || !Driven.TryGetValue(Decoder.Address, out var driven))
            {
                return "OK 0 " + string.Join(" ", outputs);
            }

            for (int line = 0; line < defaultFunctionMapping.Length; line++)
            {
                int function = line < 2 ? 0 : line - 1;
                if (!driven.Functions.Contains(function) || (line == 0 && !driven.Forward) || (line == 1 && driven.Forward))
                {
                    continue;
                }
                byte mapping = Decoder.TryRead(33 + line, out byte value) ? value : defaultFunctionMapping[line];
                int shift = line < 4 ? 0 : line < 10 ? 3 : 6;
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((mapping & (1 << bit)) != 0 && bit + shift < outputs.Length)
                    {
                        outputs[bit + shift] = 100;
                    }
                }
            }

            return "OK " + driven.Step / 2 + " " + string.Join(" ", outputs);
        }

        private void Report(string line, string reply)
        {
            string[] request = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (Reported == null || !reply.StartsWith("OK") || request.Length < 2)
            {
                return;
            }

            switch (request[0])
            {
                case "FUNCTION" when Mode == ModeSusiExtCommand:
                    Reported("SUSI module: functions on " + Functions(SusiFunctions));
                    break;
                case "DRIVE":
                case "FUNCTION":
                    var driven = Driven[int.Parse(request[1])];
                    Reported($"Loco {request[1]}: speed {driven.Step} {(driven.Forward ? "forward" : "backward")}, functions on {Functions(driven.Functions)}");
                    break;
                case "ACCESSORY":
                    Reported($"Accessory {request[1]}: state {request[2]}");
                    break;
                case "MODE":
                    Reported("Power mode " + Mode);
                    break;
                case "CONFIG" when request[1] == "SET":
                    Reported($"{request[2]} = {Configuration[request[2]]}");
                    break;
                case "SUSIDEVICE":
                    Reported("SUSI power device " + SusiDevice);
                    break;
            }
        }

        private static string Functions(IEnumerable<int> functions)
        {
            return functions.Any() ? string.Join(" ", functions.OrderBy(f => f).Select(f => "F" + f)) : "-";
        }
    }
}
