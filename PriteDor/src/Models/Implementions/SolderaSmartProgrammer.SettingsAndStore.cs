/*
 * Wraps the programmer's command-station model so the app's interfaces can read and write its
 * settings and keep its cars, accessories, sensors and scenario mappings. Each setting is a text
 * value under a key, fetched and written synchronously through RunSync. The key is the property's
 * own name, and booleans travel as "1" or "0". The managed lists are read from stored records on
 * first use and then held in fields. StoreSolderaSmartProgrammerDetails writes back only what has
 * been loaded and drops stored records whose ids are no longer held. FirmwareCheckUpdate caches
 * the database entry that the update members compare against the programmer's version.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Helpers;
using BrilaTor.Interfaces;
using BrilaTor.Models.DataStore;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer;
using Newtonsoft.Json;
using PriteDor.Interfaces.CommandStation;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The station itself: its settings, and the cars, accessories, sensors and scenario mappings it
    /// keeps in its own memory (records "car", "accessory", "sensor", "scenario").
    /// </summary>
    public partial class SolderaSmartProgrammer
    {
        /// <summary>
        /// Null until GetManagedCars first reads the "car" records; while null,
        /// StoreSolderaSmartProgrammerDetails leaves the stored cars untouched.
        /// </summary>
        private List<IManagedCar> managedCars;
        /// <summary>
        /// Null until GetManagedAccessories first reads the "accessory" records; while null, the
        /// stored accessories are not rewritten.
        /// </summary>
        private List<IManagedAccessory> managedAccessories;
        /// <summary>
        /// Built once by GetEquipmentSensors; while null, the "sensor" records are not rewritten on
        /// store.
        /// </summary>
        private IEquipmentSensor[] equipmentSensors;
        /// <summary>
        /// Set by FirmwareCheckUpdate and replaced on each check; the update members read it.
        /// </summary>
        private SoftwareVersion availableFirmware;

        public SolderaSmartProgrammer(BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer commandStation)
            : base(commandStation)
        {
            // The concrete model is kept in the new CommandStation property, which hides the base
            // one, so the members here reach its programmer-specific calls without casting.
            CommandStation = commandStation;
            // Forwards the model's short-circuit event to this wrapper's handler; sender and
            // arguments are dropped.
            commandStation.ShortCircuitOccurred += (sender, e) => OnShortCircuitOccurred();
        }

        public new BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer CommandStation { get; }

        /// <summary>
        /// Passes straight through to the model and raises no PropertyChanged.
        /// </summary>
        public ushort PowerMode
        {
            get => CommandStation.PowerMode;
            set => CommandStation.PowerMode = value;
        }

        /// <summary>True while the programmer has not been given a WiFi network yet.</summary>
        public bool IsFirstConnection => string.IsNullOrEmpty(GetConfiguration("WiFiSsid"));

        /// <summary>The scenarios taken into use (GetAutomaticModeScenario); their mappings are stored.</summary>
        public List<AutomaticModeScenario> AutomaticModeScenarios { get; } = new List<AutomaticModeScenario>();

        #region Settings

        private string GetConfiguration(string key)
        {
            // Blocks until the model's asynchronous read completes, so every setting getter below
            // is one round trip to the programmer.
            return AsyncHelpers.RunSync(() => CommandStation.GetConfiguration(key));
        }

        private void SetConfiguration(string key, object value, [CallerMemberName] string propertyName = "")
        {
            // Booleans go out as "1" or "0" to match GetFlag; anything else is formatted with
            // invariant culture, so 12.5 is sent as "12.5" whatever the device locale, and
            // GetNumber parses it back the same way.
            string text = value is bool flag ? (flag ? "1" : "0") : Convert.ToString(value, CultureInfo.InvariantCulture);
            AsyncHelpers.RunSync(() => CommandStation.SetConfiguration(key, text));
            // The setters pass nameof(...) as the key, and propertyName defaults to the calling
            // property, so the stored key and the notified name are the same.
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// The calling property's name is the key; any other text, including empty or null, reads
        /// as false.
        /// </summary>
        private bool GetFlag([CallerMemberName] string key = "") => GetConfiguration(key) == "1";

        /// <summary>
        /// Invariant parsing matches the format SetConfiguration writes.
        /// </summary>
        private double GetNumber([CallerMemberName] string key = "") => double.Parse(GetConfiguration(key), CultureInfo.InvariantCulture);

        /// <summary>
        /// byte.Parse accepts only 0 to 255 and throws OverflowException outside that range.
        /// </summary>
        private byte GetByte([CallerMemberName] string key = "") => byte.Parse(GetConfiguration(key), CultureInfo.InvariantCulture);

        #endregion

        #region IDecoderDetail: the programmer's own identity

        /// <summary>
        /// Details count as present only once the model has reported its firmware.
        /// </summary>
        public bool HasDecoderDetail => CommandStation.Firmware != null;

        /// <summary>
        /// The network host and port serve as the decoder address.
        /// </summary>
        public string DecoderAddress => CommandStation.HostAndPort;

        public string ManufacturerId => null;

        public string ManufacturerName => null;

        public string Model => null;

        public string Product => CommandStation.Name;

        public string Serial => null;

        public string AssembledDate => null;

        /// <summary>
        /// Null while the firmware is unknown; otherwise the programmer's version as text.
        /// </summary>
        public string Firmware => CommandStation.Firmware?.Programmer.ToString();

        public string SolderaArticleNumber => null;

        /// <summary>Known after FirmwareCheckUpdate.</summary>
        public bool IsFirmwareUpdateAvailable => availableFirmware != null && CommandStation.Firmware != null && new Version(availableFirmware.Version) > CommandStation.Firmware.Programmer;

        /// <summary>
        /// Null until a check has set availableFirmware.
        /// </summary>
        public string FirmwareUpdateInformation => availableFirmware?.ReleaseNotes.Translation;

        public bool IsSound => false;

        public DecoderModel DatabaseEntry => null;

        /// <summary>
        /// The zero value of eConnectorPlug.
        /// </summary>
        public eConnectorPlug ConnectorPlug => default(eConnectorPlug);

        /// <summary>
        /// The data argument is ignored; the image always comes from UpdateFirmware, which runs a
        /// fresh check first.
        /// </summary>
        public Task<bool> InstallFirmwareUpdate(IProgressState progressStateInfo, byte[] data = null)
        {
            return UpdateFirmware(progressStateInfo);
        }

        #endregion

        #region IFirmware

        public async Task<bool> FirmwareCheckUpdate()
        {
            // Replaces any earlier result, so availability and release notes always follow the
            // latest check.
            availableFirmware = await SoftwareVersion.GetSoftwareVersion(BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer.SolderaSmartProgrammerSoftwareId);
            // True only when the entry is newer, e.g. entry 1.3.0 against programmer 1.2.5 gives
            // true; equal versions give false.
            return IsFirmwareUpdateAvailable;
        }

        /// <summary>
        /// Installs the firmware the product database holds for the programmer; false when it holds
        /// none, the image cannot be downloaded or the programmer refuses it.
        /// </summary>
        public async Task<bool> UpdateFirmware(IProgressState progressState = null)
        {
            // Checks again before installing, so an entry cached from an earlier check is not
            // reused.
            await FirmwareCheckUpdate();
            if (availableFirmware == null)
            {
                return false;
            }

            try
            {
                // Download and install both run inside the try, so a failure in either is reported
                // as false; the entry's version text is parsed and passed along.
                return await CommandStation.UpdateProgrammerFirmware(await availableFirmware.GetData(), new Version(availableFirmware.Version), progressState);
            }
            catch (Exception)
            {
                // Every exception becomes false; none reaches the caller.
                return false;
            }
        }

        #endregion

        #region IProtocolConfiguration and ITester

        public bool HasProtocolDcc => true;

        public bool HasProtocolDccEnabled => true;

        /// <summary>
        /// Same pattern for every setting below: the getter reads the key named after the property,
        /// and the setter writes under that name and notifies it.
        /// </summary>
        public bool IsProtocolDccEnabled { get => GetFlag(); set => SetConfiguration(nameof(IsProtocolDccEnabled), value); }

        public bool HasProtocolRailcomEnabled => true;

        public bool IsProtocolRailcomEnabled { get => GetFlag(); set => SetConfiguration(nameof(IsProtocolRailcomEnabled), value); }

        public bool HasProtocolRailcomPlusEnabled => true;

        public bool IsProtocolRailcomPlusEnabled { get => GetFlag(); set => SetConfiguration(nameof(IsProtocolRailcomPlusEnabled), value); }

        public bool HasProtocolMfxEnabled => true;

        public bool IsProtocolMfxEnabled { get => GetFlag(); set => SetConfiguration(nameof(IsProtocolMfxEnabled), value); }

        /// <summary>
        /// These limits and the multiplier are fixed values; the setters pass any value through as
        /// given.
        /// </summary>
        public double TrackDigitalVoltageValueMinimum => 8;

        public double TrackDigitalVoltageValueMaximum => 24;

        public double TrackDigitalVoltageValueMultiplier => 0.1;

        public bool HasTrackDigitalVoltageMinimum => true;

        public double TrackDigitalVoltageMinimum { get => GetNumber(); set => SetConfiguration(nameof(TrackDigitalVoltageMinimum), value); }

        public bool HasTrackDigitalVoltageMaximum => true;

        public double TrackDigitalVoltageMaximum { get => GetNumber(); set => SetConfiguration(nameof(TrackDigitalVoltageMaximum), value); }

        public bool HasTrackDigitalVoltageAuto => true;

        public bool IsTrackDigitalVoltageAuto { get => GetFlag(); set => SetConfiguration(nameof(IsTrackDigitalVoltageAuto), value); }

        public double TrackDirectCurrentVoltageValueMinimum => 0;

        public double TrackDirectCurrentVoltageValueMaximum => 18;

        public bool HasTrackDirectCurrentVoltageMinimum => true;

        public double TrackDirectCurrentVoltageMinimum { get => GetNumber(); set => SetConfiguration(nameof(TrackDirectCurrentVoltageMinimum), value); }

        public bool HasTrackDirectCurrentVoltageMaximum => true;

        public double TrackDirectCurrentVoltageMaximum { get => GetNumber(); set => SetConfiguration(nameof(TrackDirectCurrentVoltageMaximum), value); }

        public double TrackCurrentValueMinimum => 0.1;

        public double TrackCurrentValueMaximum => 3;

        public double TrackCurrentValueMultiplier => 0.1;

        public bool HasTrackCurrentMaximum => true;

        public double TrackCurrentMaximum { get => GetNumber(); set => SetConfiguration(nameof(TrackCurrentMaximum), value); }

        public bool HasRailComCalibration => true;

        /// <summary>Null until a calibration is started here, then true until it is stopped.</summary>
        public bool? RailComCalibrationState { get; private set; }

        /// <summary>
        /// Stored as a number and truncated to int on read, e.g. "42" reads as 42.
        /// </summary>
        public int RailComCalibrationValue { get => (int)GetNumber(); set => SetConfiguration(nameof(RailComCalibrationValue), value); }

        public int RailComCalibrationValueMinimum => 0;

        public int RailComCalibrationValueMaximum => 255;

        /// <summary>False when the programmer refuses (the main track must be on).</summary>
        public bool StartRailComCalibration()
        {
            try
            {
                // The model signals a refusal with InvalidOperationException; the state is then
                // left as it was.
                AsyncHelpers.RunSync(() => CommandStation.StartRailComCalibration());
            }
            catch (InvalidOperationException)
            {
                return false;
            }

            // The state changes only after the model has accepted the start.
            RailComCalibrationState = true;
            OnPropertyChanged(nameof(RailComCalibrationState));
            return true;
        }

        /// <summary>True when the calibration took a value (then in RailComCalibrationValue).</summary>
        public bool StopRailComCalibration()
        {
            // The model's result is returned; the state becomes false whether or not a value was
            // measured.
            bool measured = AsyncHelpers.RunSync(() => CommandStation.StopRailComCalibration());
            RailComCalibrationState = false;
            OnPropertyChanged(nameof(RailComCalibrationState));
            // Also raised because a measured calibration changes the stored value, so bound views
            // read it again.
            OnPropertyChanged(nameof(RailComCalibrationValue));
            return measured;
        }

        public bool IsTesterEnabled { get => GetFlag(); set => SetConfiguration(nameof(IsTesterEnabled), value); }

        #endregion

        #region ISusi: the programmer as SUSI master

        public byte SusiProtocolDelayPackets { get => GetByte(); set => SetConfiguration(nameof(SusiProtocolDelayPackets), value); }
        public byte SusiProtocolDelayTransmission { get => GetByte(); set => SetConfiguration(nameof(SusiProtocolDelayTransmission), value); }
        public byte SusiProtocolTimeoutResponse { get => GetByte(); set => SetConfiguration(nameof(SusiProtocolTimeoutResponse), value); }
        public byte SusiProtocolClockSpeed { get => GetByte(); set => SetConfiguration(nameof(SusiProtocolClockSpeed), value); }
        public bool IsSusiProtocolSendSpeedTarget { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendSpeedTarget), value); }
        public bool IsSusiProtocolSendSpeedActual { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendSpeedActual), value); }
        public bool IsSusiProtocolSendLoad { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendLoad), value); }
        public bool IsSusiProtocolSendFunctionGroup1 { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendFunctionGroup1), value); }
        public bool IsSusiProtocolSendFunctionGroup2 { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendFunctionGroup2), value); }
        public bool IsSusiProtocolSendFunctionGroup3 { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendFunctionGroup3), value); }
        public bool IsSusiProtocolSendFunctionGroup4 { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendFunctionGroup4), value); }
        public bool IsSusiProtocolSendFunctionGroup5 { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendFunctionGroup5), value); }
        public bool IsSusiProtocolSendFunctionGroup6 { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendFunctionGroup6), value); }
        public bool IsSusiProtocolSendFunctionGroup7 { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendFunctionGroup7), value); }
        public bool IsSusiProtocolSendFunctionGroup8 { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendFunctionGroup8), value); }
        public bool IsSusiProtocolSendFunctionGroup9 { get => GetFlag(); set => SetConfiguration(nameof(IsSusiProtocolSendFunctionGroup9), value); }
        public bool IsSusiEvaluateStateWait { get => GetFlag(); set => SetConfiguration(nameof(IsSusiEvaluateStateWait), value); }
        public bool IsSusiEvaluateStateSlow { get => GetFlag(); set => SetConfiguration(nameof(IsSusiEvaluateStateSlow), value); }
        public bool IsSusiEvaluateStateHold { get => GetFlag(); set => SetConfiguration(nameof(IsSusiEvaluateStateHold), value); }
        public bool IsSusiEvaluateStateStop { get => GetFlag(); set => SetConfiguration(nameof(IsSusiEvaluateStateStop), value); }
        public byte SusiStopFunctionImplementation { get => GetByte(); set => SetConfiguration(nameof(SusiStopFunctionImplementation), value); }
        public byte SusiStateReadInterval { get => GetByte(); set => SetConfiguration(nameof(SusiStateReadInterval), value); }

        #endregion

        #region Managed cars, accessories, sensors and scenarios

        /// <summary>Whether the app works with the cars the programmer keeps; switched off for a firmware update.</summary>
        public bool UseManagedCars { get; set; } = true;

        /// <summary>The cars the programmer keeps, read from it the first time.</summary>
        public IManagedCar[] GetManagedCars()
        {
            // Read once; later calls serve the cached list, so records changed on the programmer
            // afterwards are not re-read.
            if (managedCars == null)
            {
                // Each record's key becomes the car's id, and its value is the JSON of a Record.
                managedCars = AsyncHelpers.RunSync(() => CommandStation.GetStored("car"))
                    .Select(record => (IManagedCar)new SolderaSmartProgrammerManagedCar(this, record.Key, JsonConvert.DeserializeObject<SolderaSmartProgrammerManagedCar.Record>(record.Value)))
                    .ToList();
            }

            // Returns a snapshot array, so changing it does not alter the held list.
            return managedCars.ToArray();
        }

        /// <summary>A new car with the programmer's function keys, all inactive; kept once stored.</summary>
        public IManagedCar AddManagedCar(string name, ushort address)
        {
            // Loads the list first, so the new car joins the stored ones instead of replacing
            // them.
            GetManagedCars();
            // A fresh GUID in "N" form, 32 hex digits without hyphens, becomes the record key.
            var car = new SolderaSmartProgrammerManagedCar(this, Guid.NewGuid().ToString("N"), new SolderaSmartProgrammerManagedCar.Record { Name = name, Address = address });
            managedCars.Add(car);
            return car;
        }

        public void RemoveManagedCar(IManagedCar car)
        {
            GetManagedCars();
            managedCars.Remove(car);
            // Also drops the car's locomotive from the model's car collection, then rewrites the
            // records so StoreRecords deletes the removed id.
            CommandStation.Cars.Remove(car.Locomotive);
            AsyncHelpers.RunSync(() => StoreSolderaSmartProgrammerDetails());
        }

        public IManagedAccessory[] GetManagedAccessories()
        {
            if (managedAccessories == null)
            {
                // Stored keys are discarded here; on the next store each accessory is keyed by its
                // Id, and StoreRecords removes any stored key not among those.
                managedAccessories = AsyncHelpers.RunSync(() => CommandStation.GetStored("accessory"))
                    .Select(record => JsonConvert.DeserializeObject<AccessoryRecord>(record.Value))
                    .Select(record => (IManagedAccessory)new SolderaSmartProgrammerManagedAccessory(this, new SolderaSmartProgrammerAccessory(CommandStation, record.Address)
                    {
                        Name1 = record.Name1, Name2 = record.Name2, Name3 = record.Name3, Symbol = (eEsuAccessoryIcon)record.Symbol
                    }))
                    .ToList();
            }

            return managedAccessories.ToArray();
        }

        public IManagedAccessory AddManagedAccessory(ushort address)
        {
            // Loads the list first so existing accessories are kept alongside the new one.
            GetManagedAccessories();
            var accessory = new SolderaSmartProgrammerManagedAccessory(this, new SolderaSmartProgrammerAccessory(CommandStation, address)
            {
                Name1 = string.Empty, Name2 = string.Empty, Name3 = string.Empty
            });
            managedAccessories.Add(accessory);
            // Unlike a new car, a new accessory is written to the programmer at once.
            AsyncHelpers.RunSync(() => StoreSolderaSmartProgrammerDetails());
            return accessory;
        }

        public void RemoveManagedAccessory(IManagedAccessory accessory)
        {
            GetManagedAccessories();
            // After removal, the store call deletes the orphaned record.
            managedAccessories.Remove(accessory);
            AsyncHelpers.RunSync(() => StoreSolderaSmartProgrammerDetails());
        }

        /// <summary>One sensor for each input of the programmer, with the name and inversion stored for it.</summary>
        public IEquipmentSensor[] GetEquipmentSensors()
        {
            if (equipmentSensors == null)
            {
                // The number of current sensor states sets the sensor count; ids start at 1, so
                // four states give sensors 1 to 4.
                int count = AsyncHelpers.RunSync(() => CommandStation.GetSensorStates()).Length;
                Dictionary<string, string> stored = AsyncHelpers.RunSync(() => CommandStation.GetStored("sensor"));
                equipmentSensors = Enumerable.Range(1, count).Select(id =>
                {
                    // "1|name" or "0|name": inverted, then the name.
                    string[] record = stored.TryGetValue(id.ToString(), out string text) ? text.Split(new[] { '|' }, 2) : new[] { "0", string.Empty };
                    // Splitting into at most two parts keeps any '|' inside the name, e.g.
                    // "1|Gate|A" gives an inverted sensor named "Gate|A"; an id with no record
                    // gives a non-inverted sensor with an empty name.
                    return (IEquipmentSensor)new SolderaSmartProgrammerEquipmentSensor(this, (byte)id, record[1], record[0] == "1");
                }).ToArray();
            }

            // Returns the held array itself, so callers share the sensor objects that the store
            // writes back.
            return equipmentSensors;
        }

        /// <summary>A scenario taken into use on this programmer, with the mapping stored for it before.</summary>
        public AutomaticModeScenario GetAutomaticModeScenario(BrilaTor.Models.SolderaProductDatabase.AutomaticModeScenario automaticModeScenarioModel)
        {
            // Scenario mappings are keyed by the scenario's translated name.
            Dictionary<string, string> stored = AsyncHelpers.RunSync(() => CommandStation.GetStored("scenario"));
            if (stored.TryGetValue(automaticModeScenarioModel.Name.Translation, out string mapping))
            {
                // The stored mapping replaces the model's own; without one, the model keeps its
                // mapping.
                automaticModeScenarioModel.Mapping = JsonConvert.DeserializeObject<Dictionary<string, object>>(mapping);
            }

            var scenario = new AutomaticModeScenario(this, automaticModeScenarioModel);
            // Every call adds an entry, so taking one scenario twice leaves two entries under the
            // same key, and the later one is stored last.
            AutomaticModeScenarios.Add(scenario);
            return scenario;
        }

        /// <summary>
        /// Writes what is held here (cars, accessories and sensors once read, the scenarios' mappings)
        /// into the programmer, and drops the records of what was removed.
        /// </summary>
        public async Task StoreSolderaSmartProgrammerDetails()
        {
            // Each kind is written only if it was loaded, so the stored records of an unread kind
            // stay as they are.
            if (managedCars != null)
            {
                // Cast requires every held car to be a SolderaSmartProgrammerManagedCar, and
                // ToDictionary requires distinct ids.
                await StoreRecords("car", managedCars.Cast<SolderaSmartProgrammerManagedCar>().ToDictionary(car => car.Id, car => JsonConvert.SerializeObject(car.ToRecord())));
            }

            if (managedAccessories != null)
            {
                await StoreRecords("accessory", managedAccessories.Cast<SolderaSmartProgrammerManagedAccessory>().ToDictionary(a => a.Id, a => JsonConvert.SerializeObject(new AccessoryRecord
                {
                    Address = a.Accessory.Address, Name1 = a.Accessory.Name1, Name2 = a.Accessory.Name2, Name3 = a.Accessory.Name3, Symbol = (byte)a.Accessory.Symbol
                })));
            }

            if (equipmentSensors != null)
            {
                // Written as "1|name" or "0|name", the form GetEquipmentSensors reads back.
                await StoreRecords("sensor", equipmentSensors.Cast<SolderaSmartProgrammerEquipmentSensor>().ToDictionary(s => s.Id.ToString(), s => (s.IsInverted ? "1|" : "0|") + s.Name));
            }

            // Scenario mappings are only written, never removed.
            foreach (AutomaticModeScenario scenario in AutomaticModeScenarios)
            {
                await CommandStation.Store("scenario", scenario.AutomaticModeScenarioModel.Name.Translation, JsonConvert.SerializeObject(scenario.AutomaticModeScenarioModel.Mapping));
            }
        }

        private async Task StoreRecords(string kind, Dictionary<string, string> records)
        {
            // Deletes stale ids first, then writes every record; e.g. stored {a, b} with records
            // {b, c} removes a, then stores b and c.
            foreach (string id in (await CommandStation.GetStored(kind)).Keys.Where(id => !records.ContainsKey(id)))
            {
                await CommandStation.RemoveStored(kind, id);
            }

            foreach (var record in records)
            {
                await CommandStation.Store(kind, record.Key, record.Value);
            }
        }

        /// <summary>
        /// JSON shape of an accessory record; the icon is kept as its byte value and cast back to
        /// eEsuAccessoryIcon on load.
        /// </summary>
        private class AccessoryRecord
        {
            public ushort Address { get; set; }
            public string Name1 { get; set; }
            public string Name2 { get; set; }
            public string Name3 { get; set; }
            public byte Symbol { get; set; }
        }

        #endregion
    }
}
