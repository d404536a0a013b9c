// Stands in for the SOLDERA SmartProgrammer that BrilaTor's SolderaSmartProgrammer station talks
// to: a TCP server on 127.0.0.1, one request line and one reply line ("OK ..." or "ERR ...").
// It keeps the power mode, the decoder on its track, its sensors, its error log, its settings
// (WiFi network among them) and the firmware transfers, its own firmware included; run as a program
// it takes lines that set its sensors and show what it stores and runs (Console).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Devices.SmartProgrammer
{
    public partial class SmartProgrammerDevice
    {
        // Power modes, as the station numbers them.
        public const int ModeOff = 0, ModeProgMain = 1, ModeRailOperation = 2, ModeProgTrack = 3, ModeRailProgBoost = 4, ModePowerOff = 5, ModeSusiExtCommand = 6, ModeUpdateOverTrackV2 = 7;

        private readonly object sync = new object();
        private TcpListener listener;
        private CancellationTokenSource running;

        private string transferTarget;
        private string transferVersion;
        private int transferLength;
        private MemoryStream transfer;

        public SmartProgrammerDevice(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;
        public string Address => "127.0.0.1:" + Port;

        public Version FirmwareVersion { get; set; } = new Version(1, 4, 0);

        /// <summary>The programmer's own image, as its last update left it.</summary>
        public byte[] ProgrammerFirmware { get; private set; }

        /// <summary>What went wrong, oldest first: each short circuit and each refused request is logged.</summary>
        public List<string> ErrorLog { get; } = new List<string>();

        public bool IsTesterAttached { get; set; } = true;
        public int Mode { get; private set; }
        public int? RailUpdateV2Mode { get; private set; }
        public int SusiDevice { get; private set; }
        public List<int> PlayedSequences { get; } = new List<int>();
        public bool[] Sensors { get; } = new bool[8];
        public ProgrammingTrackDecoder Decoder { get; set; } = new ProgrammingTrackDecoder();

        /// <summary>What the track carries for each address driven: speed step, forward, switched-on functions.</summary>
        public Dictionary<int, (int Step, bool Forward, HashSet<int> Functions)> Driven { get; } = new Dictionary<int, (int, bool, HashSet<int>)>();

        /// <summary>The speed in mm/s at which the decoder on the track moves its loco, as driven.</summary>
        public uint DecoderSpeed
        {
            get
            {
                lock (sync)
                {
                    return IsMainTrackOn && Driven.TryGetValue(Decoder.Address, out var state) ? Decoder.SpeedAt(state.Step) : 0;
                }
            }
        }

        public Dictionary<int, int> Accessories { get; } = new Dictionary<int, int>();

        /// <summary>Stored cars, accessories, scenarios and sensors: kind, then id, then the app's text.</summary>
        public Dictionary<string, Dictionary<string, string>> Stored { get; } = new Dictionary<string, Dictionary<string, string>>();

        public byte[] RunningScenario { get; private set; }
        public int Beeps { get; private set; }
        private bool calibrating;

        /// <summary>The settings, with the range a numeric one accepts (null: 0 or 1; text when the range is empty).</summary>
        public Dictionary<string, string> Configuration { get; } = new Dictionary<string, string>
        {
            { "IsProtocolDccEnabled", "1" }, { "IsProtocolRailcomEnabled", "1" }, { "IsProtocolRailcomPlusEnabled", "0" }, { "IsProtocolMfxEnabled", "0" },
            { "TrackDigitalVoltageMinimum", "12" }, { "TrackDigitalVoltageMaximum", "18" }, { "IsTrackDigitalVoltageAuto", "1" },
            { "TrackDirectCurrentVoltageMinimum", "0" }, { "TrackDirectCurrentVoltageMaximum", "12" }, { "TrackCurrentMaximum", "1.5" },
            { "RailComCalibrationValue", "0" }, { "IsTesterEnabled", "0" }, { "IsTesterNem651Enabled", "0" }, { "IsAnalogTrackEnabled", "0" }, { "WiFiSsid", "Layout" }, { "WiFiPassword", string.Empty },
            { "SusiProtocolDelayPackets", "10" }, { "SusiProtocolDelayTransmission", "2" }, { "SusiProtocolTimeoutResponse", "50" }, { "SusiProtocolClockSpeed", "1" },
            { "SusiStopFunctionImplementation", "0" }, { "SusiStateReadInterval", "100" }, { "IsSusiProtocolSendSpeedTarget", "1" }, { "IsSusiProtocolSendSpeedActual", "1" },
            { "IsSusiProtocolSendLoad", "1" }, { "IsSusiEvaluateStateWait", "0" }, { "IsSusiEvaluateStateSlow", "0" }, { "IsSusiEvaluateStateHold", "0" }, { "IsSusiEvaluateStateStop", "0" },
            { "IsSusiProtocolSendFunctionGroup1", "1" }, { "IsSusiProtocolSendFunctionGroup2", "1" }, { "IsSusiProtocolSendFunctionGroup3", "0" }, { "IsSusiProtocolSendFunctionGroup4", "0" },
            { "IsSusiProtocolSendFunctionGroup5", "0" }, { "IsSusiProtocolSendFunctionGroup6", "0" }, { "IsSusiProtocolSendFunctionGroup7", "0" }, { "IsSusiProtocolSendFunctionGroup8", "0" },
            { "IsSusiProtocolSendFunctionGroup9", "0" },
        };

        private static readonly Dictionary<string, (double Minimum, double Maximum)> ranges = new Dictionary<string, (double, double)>
        {
            { "TrackDigitalVoltageMinimum", (8, 24) }, { "TrackDigitalVoltageMaximum", (8, 24) }, { "TrackDirectCurrentVoltageMinimum", (0, 18) },
            { "TrackDirectCurrentVoltageMaximum", (0, 18) }, { "TrackCurrentMaximum", (0.1, 3) }, { "RailComCalibrationValue", (0, 255) },
            { "WiFiSsid", (0, 0) }, { "WiFiPassword", (0, 0) },
            { "SusiProtocolDelayPackets", (0, 255) }, { "SusiProtocolDelayTransmission", (0, 255) }, { "SusiProtocolTimeoutResponse", (0, 255) },
            { "SusiProtocolClockSpeed", (0, 255) }, { "SusiStopFunctionImplementation", (0, 255) }, { "SusiStateReadInterval", (0, 255) },
        };

        public SmartProgrammerDevice Start()
        {
            running = new CancellationTokenSource();
            listener.Start();
            Task.Run(AcceptLoop);
            return this;
        }

        public void Stop()
        {
            running.Cancel();
            listener.Stop();
        }

        /// <summary>A short on the track: the programmer switches the track off and reports it once.</summary>
        public void ShortCircuit()
        {
            lock (sync)
            {
                Mode = ModeOff;
                shortCircuitReported = false;
                ErrorLog.Add("short circuit");
            }
            Reported?.Invoke("Short circuit: power mode " + Mode);
        }

        private bool? shortCircuitReported;

        public void SetSensor(int sensor, bool state)
        {
            lock (sync)
            {
                Sensors[sensor] = state;
            }
        }

        /// <summary>
        /// A line typed where the stand-in runs: "sensor N 1" (or 0) sets sensor N (from 1),
        /// "stored KIND" lists the records of a kind, "automatic" tells the scenario running.
        /// </summary>
        public string Console(string line)
        {
            string[] words = line.Split(' ');
            lock (sync)
            {
                switch (words[0])
                {
                    case "sensor" when words.Length == 3:
                        Sensors[int.Parse(words[1]) - 1] = words[2] == "1";
                        return "sensor " + words[1] + (Sensors[int.Parse(words[1]) - 1] ? " on" : " off");
                    case "stored" when words.Length == 2:
                        return string.Join(Environment.NewLine, StoredOf(words[1]).Select(r => words[1] + " " + r.Key + ": " + r.Value));
                    case "short":
                        ShortCircuit();
                        return "short circuit";
                    case "automatic":
                        return RunningScenario == null ? "automatic mode stopped" : "automatic mode running " + BitConverter.ToString(RunningScenario);
                }
            }

            return "sensor N 1|0, stored car|accessory|scenario|sensor, automatic, short";
        }

        private async Task AcceptLoop()
        {
            while (!running.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }

                _ = Task.Run(() => Serve(client));
            }
        }

        private async Task Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" })
            {
                try
                {
                    string line;
                    while ((line = await reader.ReadLineAsync()) != null)
                    {
                        string reply;
                        lock (sync)
                        {
                            reply = Handle(line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                            Report(line, reply);
                            if (reply.StartsWith("ERR"))
                            {
                                ErrorLog.Add(line.Trim() + ": " + reply.Substring(4));
                            }
                        }

                        await writer.WriteLineAsync(reply);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private string Handle(string[] request)
        {
            try
            {
                switch (request.Length == 0 ? string.Empty : request[0])
                {
                    case "INFO":
                        return "OK SolderaSmartProgrammer " + FirmwareVersion + " " + (IsTesterAttached ? "1" : "-");
                    case "MODE":
                        if (request.Length > 1)
                        {
                            Mode = int.Parse(request[1]);
                            RailUpdateV2Mode = null;
                            transfer = null;
                        }
                        return "OK " + Mode;
                    case "PROG":
                        return Programming(request);
                    case "POM":
                    case "XPOM":
                        return OperationsMode(request);
                    case "FUNCTION" when Mode == ModeSusiExtCommand:
                        return SusiFunction(request);
                    case "DRIVE":
                    case "FUNCTION":
                        return Drive(request);
                    case "TESTER":
                        return Tester();
                    case "ACCESSORY":
                        if (!IsMainTrackOn)
                        {
                            return "ERR main track off";
                        }
                        Accessories[int.Parse(request[1])] = int.Parse(request[2]);
                        return "OK";
                    case "AUTOMATIC":
                        if (request[1] == "STOP")
                        {
                            RunningScenario = null;
                            return "OK";
                        }
                        if (!IsMainTrackOn)
                        {
                            return "ERR main track off";
                        }
                        RunningScenario = Hex(request[2]);
                        return "OK";
                    case "STORED":
                        return "OK " + string.Join(" ", StoredOf(request[1]).Select(r => Uri.EscapeDataString(r.Key) + "=" + Uri.EscapeDataString(r.Value)));
                    case "STORE":
                        StoredOf(request[1])[Uri.UnescapeDataString(request[2])] = request.Length > 3 ? Uri.UnescapeDataString(request[3]) : string.Empty;
                        return "OK";
                    case "UNSTORE":
                        return StoredOf(request[1]).Remove(Uri.UnescapeDataString(request[2])) ? "OK" : "ERR not stored";
                    case "CONFIG":
                        return Config(request);
                    case "CALIBRATION":
                        return Calibration(request[1]);
                    case "BEEP":
                        Beeps++;
                        return "OK";
                    case "STATE":
                        return string.Format(CultureInfo.InvariantCulture, "OK {0} {1}", TrackVoltage, TrackCurrent);
                    case "WATCH":
                        // A short not yet reported, then the sensor states.
                        string shortCircuit = shortCircuitReported == false ? "1" : "0";
                        shortCircuitReported = null;
                        return "OK " + shortCircuit + " " + string.Join(" ", Sensors.Select(s => s ? "1" : "0"));
                    case "RAILV2MODE":
                        if (Mode != ModeUpdateOverTrackV2 && Mode != ModeRailProgBoost)
                        {
                            return "ERR not in an update mode";
                        }
                        RailUpdateV2Mode = int.Parse(request[1]);
                        return "OK";
                    case "SUSI":
                        return Susi(request);
                    case "SUSIDEVICE":
                        SusiDevice = int.Parse(request[1]);
                        return "OK";
                    case "SEQUENCE":
                        PlayedSequences.Add(int.Parse(request[1]));
                        return "OK";
                    case "FIRMWARE":
                        return Firmware(request);
                    case "ERRORLOG":
                        // ERRORLOG lists the entries, ERRORLOG CLEAR empties the log.
                        if (request.Length > 1)
                        {
                            ErrorLog.Clear();
                        }
                        return "OK" + string.Concat(ErrorLog.Select(entry => " " + Uri.EscapeDataString(entry)));
                }

                return "ERR unknown command";
            }
            catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is OverflowException)
            {
                return "ERR bad request";
            }
        }

        private bool IsMainTrackOn => Mode == ModeProgMain || Mode == ModeRailOperation;

        private double TrackVoltage => Mode == ModeOff || Mode == ModePowerOff ? 0 : double.Parse(Configuration["TrackDigitalVoltageMaximum"], CultureInfo.InvariantCulture);

        /// <summary>The decoder's idle current and 2 mA per speed step of each car driven, while the track is on.</summary>
        private double TrackCurrent => TrackVoltage == 0 ? 0 : 0.01 + (IsMainTrackOn ? Driven.Values.Sum(d => d.Step) * 0.002 : 0);

        private Dictionary<string, string> StoredOf(string kind)
        {
            if (!Stored.TryGetValue(kind, out var records))
            {
                Stored[kind] = records = new Dictionary<string, string>();
            }
            return records;
        }

        private static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber)).ToArray();
        }

        private string Config(string[] request)
        {
            string key = request[2];
            if (!Configuration.ContainsKey(key))
            {
                return "ERR unknown setting";
            }

            if (request[1] == "GET")
            {
                return "OK " + Uri.EscapeDataString(Configuration[key]);
            }

            string value = request.Length > 3 ? Uri.UnescapeDataString(request[3]) : string.Empty;
            if (!ranges.TryGetValue(key, out var range))
            {
                if (value != "0" && value != "1")
                {
                    return "ERR not 0 or 1";
                }
                if (key.StartsWith("IsTester") && value == "1" && !IsTesterAttached)
                {
                    return "ERR no tester attached";
                }
            }
            else if (range.Maximum > 0)
            {
                double number = double.Parse(value, CultureInfo.InvariantCulture);
                if (number < range.Minimum || number > range.Maximum)
                {
                    return "ERR out of range";
                }
            }

            Configuration[key] = value;
            return "OK";
        }

        /// <summary>START needs the main track on; STOP answers 1 and keeps the decoder's RailCom level when it answered, else 0.</summary>
        private string Calibration(string step)
        {
            if (step == "START")
            {
                if (!IsMainTrackOn)
                {
                    return "ERR main track off";
                }
                calibrating = true;
                return "OK";
            }

            bool measured = calibrating && IsMainTrackOn && Decoder.IsSupportingRailCom && Configuration["IsProtocolRailcomEnabled"] == "1";
            calibrating = false;
            if (measured)
            {
                Configuration["RailComCalibrationValue"] = Decoder.RailComLevel.ToString();
            }
            return measured ? "OK 1" : "OK 0";
        }

        private string Programming(string[] request)
        {
            if (Mode != ModeProgTrack)
            {
                return "ERR programming track off";
            }

            int cv = int.Parse(request[2]);
            if (request[1] == "WRITE")
            {
                return Decoder.Write(cv, byte.Parse(request[3])) ? "OK" : "ERR no acknowledge";
            }

            return Decoder.TryRead(cv, out byte value) ? "OK " + value : "ERR no acknowledge";
        }

        private string OperationsMode(string[] request)
        {
            if (Mode != ModeProgMain && Mode != ModeRailOperation)
            {
                return "ERR main track off";
            }

            // Address 0 is the broadcast address: the one decoder on the track answers it.
            int address = int.Parse(request[2]);
            if (address != 0 && address != Decoder.Address)
            {
                return "ERR no answer";
            }

            if (request[1] == "WRITE")
            {
                return Decoder.Write(int.Parse(request[3]), byte.Parse(request[4])) ? "OK" : "ERR no acknowledge";
            }

            if (!Decoder.IsSupportingRailCom || Configuration["IsProtocolRailcomEnabled"] != "1")
            {
                return "ERR no answer";
            }

            if (request[0] == "POM")
            {
                return Decoder.TryRead(int.Parse(request[3]), out byte value) ? "OK " + value : "ERR no answer";
            }

            // XPOM: CV31, CV32 and the offset of the first of four CVs from CV257.
            byte cv31 = byte.Parse(request[3]), cv32 = byte.Parse(request[4]);
            int first = 257 + (int.Parse(request[5]) & 0xFC);
            var values = new List<string>();
            for (int cv = first; cv < first + 4; cv++)
            {
                if (!Decoder.TryReadPaged(cv31, cv32, cv, out byte value))
                {
                    return "ERR no answer";
                }
                values.Add(value.ToString());
            }

            return "OK " + string.Join(" ", values);
        }

        private string Drive(string[] request)
        {
            if (Mode != ModeProgMain && Mode != ModeRailOperation)
            {
                return "ERR main track off";
            }

            int address = int.Parse(request[1]);
            if (!Driven.TryGetValue(address, out var state))
            {
                state = (0, true, new HashSet<int>());
            }

            if (request[0] == "DRIVE")
            {
                state = (int.Parse(request[2]), request[3] == "1", state.Functions);
            }
            else if (request[3] == "1")
            {
                state.Functions.Add(int.Parse(request[2]));
            }
            else
            {
                state.Functions.Remove(int.Parse(request[2]));
            }

            Driven[address] = state;
            return "OK";
        }

        /// <summary>SUSI READ cv, SUSI WRITE cv value: a CV (897 to 1024) of the SUSI module powered as for its firmware.</summary>
        private string Susi(string[] request)
        {
            string refusal = CheckTarget("SUSI");
            int cv = int.Parse(request[2]);
            if (refusal != null || cv < 897 || cv > 1024)
            {
                return "ERR " + (refusal ?? "not a SUSI CV");
            }

            if (request[1] == "WRITE")
            {
                return Decoder.Write(cv, byte.Parse(request[3])) ? "OK" : "ERR no acknowledge";
            }

            return Decoder.TryRead(cv, out byte value) ? "OK " + value : "ERR no acknowledge";
        }

        /// <summary>
        /// FIRMWARE BEGIN target length, FIRMWARE DATA offset hex (answers the bytes received so far),
        /// FIRMWARE END checksum (sum of the bytes modulo 65536), FIRMWARE START; targets V1, V2, SUSI,
        /// and PROGRAMMER, whose BEGIN names the version it runs once the image is complete.
        /// </summary>
        private string Firmware(string[] request)
        {
            switch (request[1])
            {
                case "BEGIN":
                    transferVersion = request.Length > 4 ? request[4] : null;
                    string refusal = CheckTarget(request[2]);
                    if (refusal != null)
                    {
                        return "ERR " + refusal;
                    }
                    transferTarget = request[2];
                    transferLength = int.Parse(request[3]);
                    transfer = new MemoryStream();
                    return "OK 0";
                case "DATA":
                    if (transfer == null || int.Parse(request[2]) != transfer.Length)
                    {
                        return "ERR no transfer at this offset";
                    }
                    byte[] block = Hex(request[3]);
                    transfer.Write(block, 0, block.Length);
                    return "OK " + transfer.Length;
                case "END":
                    if (transfer == null || transfer.Length != transferLength)
                    {
                        return "ERR transfer incomplete";
                    }
                    byte[] image = transfer.ToArray();
                    transfer = null;
                    if (image.Sum(b => b) % 65536 != int.Parse(request[2]))
                    {
                        return "ERR checksum";
                    }
                    if (transferTarget == "PROGRAMMER")
                    {
                        ProgrammerFirmware = image;
                        FirmwareVersion = new Version(transferVersion);
                    }
                    else if (transferTarget == "SUSI")
                    {
                        Decoder.SusiFirmware = image;
                    }
                    else
                    {
                        Decoder.Firmware = image;
                        Decoder.IsInBootloader = true;
                    }
                    return "OK " + image.Length;
                case "START":
                    // A decoder's application image begins with its version (major, minor, build),
                    // which the decoder then reports in CV280 to CV282 of page 0/255.
                    if (Decoder.IsInBootloader && Decoder.Firmware.Length >= 3)
                    {
                        Decoder.SetPaged(0, 255, 280, Decoder.Firmware[0], Decoder.Firmware[1], Decoder.Firmware[2]);
                    }
                    Decoder.IsInBootloader = false;
                    return "OK";
            }

            return "ERR unknown command";
        }

        private string CheckTarget(string target)
        {
            switch (target)
            {
                case "V1":
                    return Mode == ModeRailOperation ? null : "track not in operation";
                case "V2":
                    return (Mode == ModeUpdateOverTrackV2 || Mode == ModeRailProgBoost) && RailUpdateV2Mode.HasValue ? null : "no update mode";
                case "PROGRAMMER":
                    return transferVersion == null ? "no version" : null;
                case "SUSI":
                    if (Mode != ModeSusiExtCommand)
                    {
                        return "SUSI not selected";
                    }
                    if (SusiDevice == 1 && !IsTesterAttached)
                    {
                        return "no tester attached";
                    }
                    return Decoder.TryRead(900, out byte susi) && susi != 0 ? null : "no SUSI module";
            }

            return "unknown target";
        }
    }
}
