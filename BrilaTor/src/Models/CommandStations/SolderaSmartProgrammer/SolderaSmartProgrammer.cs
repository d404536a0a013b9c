/*
 * Drives the programmer over one lazily opened TCP connection: each public call formats a request
 * line, and Request serialises it with the other calls, connects on demand, reads exactly one
 * reply line and splits it into values. Connect checks the programmer's identity through Open,
 * then starts a background loop that asks WATCH every 250 ms and turns changes into events.
 * Disconnect must stop that loop before the connection is closed. Refused turns "ERR" replies into
 * a fallback value for the interface's CV methods, while connection failures still throw.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    /// <summary>
    /// The SOLDERA SmartProgrammer, reached over TCP at host:port: one request line, one reply
    /// line, "OK values..." or "ERR reason". A refused request throws InvalidOperationException.
    /// </summary>
    public partial class SolderaSmartProgrammer : iCommandStation
    {
        #region Fields

        /// <summary>
        /// Lets only one request at a time onto the line, so each reply is read by the call that
        /// sent its request, even with the polling loop running alongside.
        /// </summary>
        private readonly SemaphoreSlim requestLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Null means closed; the next Request opens a new connection, so a dropped link heals on
        /// the following call.
        /// </summary>
        private TcpClient client;
        private StreamReader reader;
        private StreamWriter writer;
        private CancellationTokenSource sensorPolling;
        private Task sensorPollingTask = Task.CompletedTask;
        /// <summary>
        /// Starts empty, so the first poll compares against all sensors off and raises events only
        /// for sensors that are on.
        /// </summary>
        private bool[] sensorStates = new bool[0];

        #endregion

        #region Constructor

        /// <summary>
        /// No I/O happens here; the connection opens at the first request.
        /// </summary>
        public SolderaSmartProgrammer(string address)
        {
            this.HostAndPort = address;
            this.Name = "SOLDERA SmartProgrammer";
        }

        #endregion

        #region Properties

        /// <summary>host:port, as given in the setting SolderaSmartProgrammerAddresses.</summary>
        public string HostAndPort { get; }

        public SolderaSmartProgrammerFirmware Firmware { get; private set; }

        public eSolderaSmartProgrammerExtensions[] AvailableExtensions { get; private set; } = new eSolderaSmartProgrammerExtensions[0];

        public eSolderaSmartProgrammerPowerMode Mode
        {
            // Each read costs one MODE round trip and blocks the caller; the first reply value is
            // the mode number.
            get { return (eSolderaSmartProgrammerPowerMode)ushort.Parse(this.RequestSync("MODE")[0]); }
            set { this.RequestSync("MODE {0}", (ushort)value); }
        }

        /// <summary>The power mode's number (see eSolderaSmartProgrammerPowerMode).</summary>
        public override ushort PowerMode
        {
            // Like Mode, every read or write here goes to the programmer; no value is cached.
            get { return (ushort)this.Mode; }
            set { this.Mode = (eSolderaSmartProgrammerPowerMode)value; }
        }

        /// <summary>CVs go by POM while the main track is on, else over the programming track.</summary>
        public override bool IsProgrammingOnMain
        {
            get
            {
                // Read once into a local, so both comparisons test the same reply rather than
                // sending MODE twice.
                var mode = this.Mode;
                return mode == eSolderaSmartProgrammerPowerMode.ProgMain || mode == eSolderaSmartProgrammerPowerMode.RailOperation;
            }
        }

        public eSolderaSmartProgrammerSusiPowerDevice SusiDevice
        {
            // Write-only; the programmer is never asked which device powers SUSI.
            set { this.RequestSync("SUSIDEVICE {0}", (int)value); }
        }

        #endregion

        #region Events

        /// <summary>Raised for each sensor whose state the programmer reports changed.</summary>
        public event EventHandler<SensorStateChangedEventArgs> SensorStateChanged;

        /// <summary>Raised when the programmer reports a short on the track (it then switches the track off).</summary>
        public event EventHandler ShortCircuitOccurred;

        #endregion

        #region Connection

        /// <summary>Opens the connection, reads the programmer's firmware and extensions and starts watching its sensors and track.</summary>
        public override async Task<bool> Connect()
        {
            // Open's first Request is what actually connects, because Request connects on demand.
            if (!await this.Open())
            {
                return false;
            }

            this.sensorPolling = new CancellationTokenSource();
            var token = this.sensorPolling.Token;
            // Runs the polling loop in the background; the token is taken here so Disconnect can
            // stop this very loop through sensorPolling.
            this.sensorPollingTask = Task.Run(() => this.PollSensors(token));
            return true;
        }

        public override async Task Disconnect()
        {
            // Stops the loop and waits for it, so no poll is in flight when the connection is
            // closed; before any Connect, the task is already completed and the await returns at
            // once.
            this.sensorPolling?.Cancel();
            await this.sensorPollingTask.ConfigureAwait(false);
            this.Close();
        }

        private async Task<bool> Open()
        {
            try
            {
                string[] info = await this.Request("INFO").ConfigureAwait(false);
                // The first INFO value must name this device; anything else on that port is
                // dropped as not a SmartProgrammer.
                if (info[0] != "SolderaSmartProgrammer")
                {
                    this.Close();
                    return false;
                }

                this.Firmware = new SolderaSmartProgrammerFirmware(new Version(info[1]));
                // A "-" means no extensions; otherwise a list such as "1,3" becomes the extensions
                // numbered 1 and 3.
                this.AvailableExtensions = info[2] == "-" ? new eSolderaSmartProgrammerExtensions[0] : info[2].Split(',').Select(e => (eSolderaSmartProgrammerExtensions)int.Parse(e)).ToArray();
                return true;
            }
            catch (Exception)
            {
                this.Close();
                return false;
            }
        }

        private void Close()
        {
            // Disposing the client drops its stream; setting it to null makes the next Request
            // reconnect and build new reader and writer.
            this.client?.Dispose();
            this.client = null;
        }

        private async Task PollSensors(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                // A failed poll is swallowed so the loop keeps going; a lost connection is retried
                // by the next poll's Request, which may hold the lock for up to 2 s while
                // connecting.
                try
                {
                    // A short circuit not reported before, then the sensor states.
                    bool[] watched = (await this.Request("WATCH").ConfigureAwait(false)).Select(s => s == "1").ToArray();
                    // The first WATCH value is the short-circuit flag, the rest are sensors: "OK 0
                    // 1 0" means no short, sensor 0 on, sensor 1 off.
                    if (watched[0])
                    {
                        this.ShortCircuitOccurred?.Invoke(this, System.EventArgs.Empty);
                    }

                    bool[] states = watched.Skip(1).ToArray();
                    for (int i = 0; i < states.Length; i++)
                    {
                        // A sensor missing from the last reply counts as off: with old [on, off]
                        // and new [on, on, on], events go out for sensors 1 and 2.
                        if (states[i] != (i < this.sensorStates.Length && this.sensorStates[i]))
                        {
                            this.SensorStateChanged?.Invoke(this, new SensorStateChangedEventArgs((byte)i, states[i]));
                        }
                    }

                    // Replaced whole, so a shorter reply forgets the states of the sensors it
                    // leaves out.
                    this.sensorStates = states;
                }
                catch (Exception)
                {
                    // The next poll tries again.
                }

                try
                {
                    // The token cancels the wait, so Disconnect does not sit out the 250 ms; the
                    // cancellation is swallowed and the while condition ends the loop.
                    await Task.Delay(250, token).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>Sends one request line and returns the values of the "OK" reply.</summary>
        private async Task<string[]> Request(string format, params object[] args)
        {
            // Held until the reply is read or fails, so connecting and the request/reply pair
            // count as one step.
            await this.requestLock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (this.client == null)
                {
                    string[] hostAndPort = this.HostAndPort.Split(':');
                    var newClient = new TcpClient();
                    var connecting = newClient.ConnectAsync(hostAndPort[0], int.Parse(hostAndPort[1]));
                    // Races the connect against 2000 ms; a timeout or a connect that finished
                    // without a connection both count as no answer.
                    if (await Task.WhenAny(connecting, Task.Delay(2000)).ConfigureAwait(false) != connecting || !newClient.Connected)
                    {
                        newClient.Dispose();
                        throw new IOException("The SmartProgrammer at " + this.HostAndPort + " does not answer.");
                    }

                    this.client = newClient;
                    this.reader = new StreamReader(newClient.GetStream());
                    this.writer = new StreamWriter(newClient.GetStream()) { AutoFlush = true, NewLine = "\n" };
                }

                // Invariant culture keeps numbers in the line independent of the machine's
                // regional settings; AutoFlush sends the line at once.
                await this.writer.WriteLineAsync(string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args)).ConfigureAwait(false);
                string reply = await this.reader.ReadLineAsync().ConfigureAwait(false);
                // A null line means the programmer closed its end, so the stale client is dropped
                // before throwing.
                if (reply == null)
                {
                    this.Close();
                    throw new IOException("The SmartProgrammer closed the connection.");
                }

                // "OK 3 1" gives ["3", "1"] and a bare "OK" an empty array; any other first word,
                // such as "ERR busy", throws with the whole reply.
                string[] parts = reply.Split(' ');
                if (parts[0] != "OK")
                {
                    throw new InvalidOperationException("SmartProgrammer: " + reply);
                }

                return parts.Skip(1).ToArray();
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException)
            {
                // Only transport errors close the link; a refusal leaves it open, since one line
                // came back for the line sent.
                this.Close();
                throw;
            }
            finally
            {
                this.requestLock.Release();
            }
        }

        private string[] RequestSync(string format, params object[] args)
        {
            // Runs Request on the thread pool and blocks the caller until it ends; GetResult
            // rethrows the original exception rather than an AggregateException.
            return Task.Run(() => this.Request(format, args)).GetAwaiter().GetResult();
        }

        #endregion

        #region DCC configuration variables

        /// <summary>Reads a CV on the programming track (Mode ProgTrack); throws when the decoder does not answer.</summary>
        public async Task<SolderaSmartProgrammerResponse<byte>> DccConfigurationVariableProgModeRead(ushort cv)
        {
            // The first reply value is the CV's content, parsed as a byte.
            return new SolderaSmartProgrammerResponse<byte>(byte.Parse((await this.Request("PROG READ {0}", cv).ConfigureAwait(false))[0]));
        }

        public Task DccConfigurationVariableProgModeWrite(ushort cv, byte value)
        {
            return this.Request("PROG WRITE {0} {1}", cv, value);
        }

        /// <summary>Reads a CV on the main track over RailCom (Mode ProgMain); address 0 asks any decoder. Throws when none answers.</summary>
        public async Task<SolderaSmartProgrammerResponse<byte>> DccConfigurationVariablePomModeRead(ushort address, ushort cv)
        {
            return new SolderaSmartProgrammerResponse<byte>(byte.Parse((await this.Request("POM READ {0} {1}", address, cv).ConfigureAwait(false))[0]));
        }

        /// <summary>Extended POM read (NMRA XPOM): the four CVs from CV257 + cv in the page CV31/CV32 select.</summary>
        public async Task<SolderaSmartProgrammerResponse<byte[]>> DccConfigurationVariableXPomModeRead(ushort address, byte cv31, byte cv32, byte cv)
        {
            // Every reply value becomes one byte, so "OK 1 2 3 4" gives {1, 2, 3, 4}.
            return new SolderaSmartProgrammerResponse<byte[]>((await this.Request("XPOM READ {0} {1} {2} {3}", address, cv31, cv32, cv).ConfigureAwait(false)).Select(byte.Parse).ToArray());
        }

        public override async Task<byte?> ReadConfigurationVariableProgrammingTrack(ushort index)
        {
            // An "ERR" reply becomes null; transport and parse errors still throw.
            return await this.Refused(async () => (byte?)(await this.DccConfigurationVariableProgModeRead(index).ConfigureAwait(false)).Value, null).ConfigureAwait(false);
        }

        public override Task<bool> WriteConfigurationVariableProgrammingTrack(ushort index, byte value)
        {
            // Reports false on refusal, true once the programmer answered OK.
            return this.Refused(async () => { await this.DccConfigurationVariableProgModeWrite(index, value).ConfigureAwait(false); return true; }, false);
        }

        public override async Task<byte?> ReadConfigurationVariablePom(ushort address, ushort index)
        {
            return await this.Refused(async () => (byte?)(await this.DccConfigurationVariablePomModeRead(address, index).ConfigureAwait(false)).Value, null).ConfigureAwait(false);
        }

        public override Task<bool> WriteConfigurationVariablePom(ushort address, ushort index, byte value)
        {
            return this.Refused(async () => { await this.Request("POM WRITE {0} {1} {2}", address, index, value).ConfigureAwait(false); return true; }, false);
        }

        /// <summary>Runs a request and gives refusedResult when the programmer refuses it.</summary>
        private async Task<T> Refused<T>(Func<Task<T>> request, T refusedResult)
        {
            try
            {
                // Awaited inside the try, so a refusal thrown by the awaited request is caught
                // here too.
                return await request().ConfigureAwait(false);
            }
            catch (InvalidOperationException)
            {
                return refusedResult;
            }
        }

        #endregion

        #region Driving

        public override Task SetSpeed(iCar car, Speed speed)
        {
            // The direction flag is 1 for forward and 0 when the speed is backward.
            return this.Request("DRIVE {0} {1} {2}", car.Decoder.Address, speed.Step, speed.IsBackward ? 0 : 1);
        }

        public override Task SetFunction(iCar car, byte number, bool state)
        {
            // A function is sent as 1 when on and 0 when off.
            return this.Request("FUNCTION {0} {1} {2}", car.Decoder.Address, number, state ? 1 : 0);
        }

        #endregion

        #region Sequences

        /// <summary>Runs one of the programmer's own signal sequences.</summary>
        public Task InternalSequence(eSolderaSmartProgrammerSequence sequence)
        {
            return this.Request("SEQUENCE {0}", (int)sequence);
        }

        #endregion
    }
}
