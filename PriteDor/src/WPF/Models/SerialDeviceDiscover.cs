using BrilaTor.Models;
using PriteDor.WPF.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace PriteDor.WPF.Models
{
    /// <summary>
    /// Singleton that scans Windows Plug and Play entities once a second. Each COM port found is
    /// offered to every registered identifier.
    /// </summary>
    class SerialDeviceDiscover
    {
        private static SerialDeviceDiscover instance;

        private CancellationTokenSource cts;
        /// <summary>
        /// The discovery loop. Only one runs at a time.
        /// </summary>
        private Task discovery = Task.CompletedTask;
        /// <summary>
        /// Maps a port name such as "COM3" to the type names of identifiers that already checked
        /// it. Each identifier type tests a port only once until the dictionary is cleared.
        /// </summary>
        private Dictionary<string, List<string>> checkedDevices = new Dictionary<string, List<string>>();

        /// <summary>
        /// The first call also hooks App.Sleep, so discovery stops when the app goes to sleep.
        /// </summary>
        public static SerialDeviceDiscover GetInstance()
        {
            if (instance == null)
            {
                instance = new SerialDeviceDiscover();
                App.Sleep += (sender, e) =>
                {
                    instance.Stop();
                };
            }
            return instance;
        }

        public ObservableCollection<ISerialDeviceIdentifier> SerialDeviceIdentifiers { get; private set; } = new ObservableCollection<ISerialDeviceIdentifier>();

        public void Start()
        {
            // A new dictionary makes every port eligible to be checked again by every identifier.
            // A loop that still runs takes it on its next pass, so no second loop is started.
            checkedDevices = new Dictionary<string, List<string>>();
            if (!discovery.IsCompleted && cts?.IsCancellationRequested == false)
            {
                return;
            }
            // Made before the loop runs, so that Stop right after Start finds it.
            CancellationTokenSource running = cts = new CancellationTokenSource();
            discovery = Task.Run(async () =>
            {
                // The loop ends on Stop or when App.AppRunning is cancelled.
                while (!running.IsCancellationRequested && !App.AppRunning.IsCancellationRequested)
                {
                    // The pass keeps the dictionary it starts with; Start and Stop put a new one in
                    // place instead of clearing it under the pass.
                    var checkedDevices = this.checkedDevices;
                    // Takes the first COMn in the caption. For example, "USB Serial Device (COM5)"
                    // gives "COM5".
                    Regex regexFindPortName = new Regex(@"COM(\d+)", RegexOptions.IgnoreCase);

                    using (var searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT Caption, PNPDeviceID FROM Win32_PnPEntity"))
                    {
                        foreach (var device in searcher.Get())
                        {
                            // Entities without a readable caption keep an empty string and never
                            // match a port.
                            string caption = string.Empty;
                            try
                            {
                                var o = device.GetPropertyValue("Caption");
                                if (o != null)
                                {
                                    caption = o.ToString();
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                            var portName = regexFindPortName.Match(caption);
                            if (portName.Success)
                            {
                                if (!checkedDevices.ContainsKey(portName.Value))
                                {
                                    checkedDevices.Add(portName.Value, new List<string>());
                                }

                                for (int i = 0; i < SerialDeviceIdentifiers.Count; i++)
                                {
                                    // Held apart from its index, which shifts when an identifier
                                    // before it is removed while CheckDevice is awaited.
                                    ISerialDeviceIdentifier identifier = SerialDeviceIdentifiers[i];
                                    // Identifiers are told apart by type name, so two instances of
                                    // one type share a single checked entry.
                                    if (!checkedDevices[portName.Value].Contains(identifier.GetType().ToString()))
                                    {
                                        var result = await identifier.CheckDevice(device);

                                        // The identifier can be removed while CheckDevice is
                                        // awaited. In that case the result is dropped and the port
                                        // is not marked as checked.
                                        if (SerialDeviceIdentifiers.Contains(identifier))
                                        {
                                            // Checked device, save in dictionary
                                            checkedDevices[portName.Value].Add(identifier.GetType().ToString());

                                            if (result)
                                            {
                                                // Found device, call also the device
                                                identifier.UseDevice(portName.Value);
                                                // The first identifier that claims a port gets it,
                                                // and the rest are not asked in this pass.
                                                break; 
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    await Task.Delay(1000);
                }

                // Cleared so that Stop finds nothing to cancel once the loop has ended, unless a
                // later Start has put its own in place.
                if (cts == running)
                {
                    cts = null;
                }
            });
        }

        /// <summary>
        /// Also forgets checked ports, so the next Start checks them all again.
        /// </summary>
        public void Stop()
        {
            // check discover task is still running and cancel then
            checkedDevices = new Dictionary<string, List<string>>();
            if (cts != null)
            {
                cts.Cancel();
            }
        }
    }
}
