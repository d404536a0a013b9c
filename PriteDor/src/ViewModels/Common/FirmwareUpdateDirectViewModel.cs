/*
 * Lists the decoder models that have a firmware ID, and installs firmware for the one the user
 * picks through a connected programmer. The outer view model rebuilds FirmwareUpdates on the main
 * thread each time IsLoaded is set to true. Each nested FirmwareUpdateViewModel loads its
 * SoftwareVersion by FirmwareId only when first asked for it. Its install command pushes a connect
 * page; once the programmer reports it is connected, the handler connects and runs one of three
 * update sequences chosen by Type. Each sequence shows a HUD, switches power modes with fixed
 * delays, sends the firmware bytes, turns power off, removes the HUD and reports a failure in an
 * alert.
 */
using BrilaTor.Helpers;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using BrilaTor.Models.DataStore;
using BrilaTor.Translation;
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

using CommandStations = BrilaTor.Models.CommandStations;

namespace PriteDor.ViewModels.Common
{
    public class FirmwareUpdateDirectViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds only models with a non-empty FirmwareId and is changed only inside a main-thread
        /// callback, so bound UI sees it updated on the UI thread.
        /// </summary>
        public ObservableCollection<FirmwareUpdateViewModel> FirmwareUpdates { get; } = new ObservableCollection<FirmwareUpdateViewModel>();

        public FirmwareUpdateDirectViewModel()
        {
            // Both this command and the IsLoaded setter call the same refresh method.
            RefreshFirmwareUpdatesCommand = new Command(OnRefreshFirmwareUpdatesCommand);
            Title = Translation.GetTranslation("title.settingsEmergencyUpdate");
        }

        public ICommand RefreshFirmwareUpdatesCommand { get; }

        /// <summary>
        /// Declared async void, so neither the command nor the IsLoaded setter waits for it. The
        /// models are fetched first, and the collection is rebuilt later in a queued main-thread
        /// callback.
        /// </summary>
        private async void OnRefreshFirmwareUpdatesCommand()
        {
            var models = await DecoderModel.GetDecoderModels();
            Device.BeginInvokeOnMainThread(() =>
            {
                // Clearing first makes each refresh replace the list instead of appending to it.
                FirmwareUpdates.Clear();
                foreach (var model in models)
                {
                    // Models with a null or empty FirmwareId are dropped. For example, five models
                    // of which two lack an ID give three entries.
                    if(!string.IsNullOrEmpty(model.FirmwareId))
                        FirmwareUpdates.Add(new FirmwareUpdateViewModel()
                        {
                            Title = model.Name,
                            Type = model.Class,
                            FirmwareId = model.FirmwareId,
                        });
                }
            });
        }

        public override bool IsLoaded
        {
            get => base.IsLoaded; 
            set {
                // The refresh starts before base.IsLoaded changes and returns at its first await.
                // Setting false does not clear the list.
                if (value)
                    OnRefreshFirmwareUpdatesCommand();
                base.IsLoaded = value;
            }
        }

        public class FirmwareUpdateViewModel : BaseViewModel
        {
            /// <summary>
            /// Cache behind the Firmware property; it stays null until the first read.
            /// </summary>
            private SoftwareVersion firmware;

            /// <summary>
            /// Selects the update sequence in OnInstallUpdateCommand. It is compared
            /// case-sensitively: with Equals for "psp", "XP5_1" and "SolderaSoundModul", and with
            /// StartsWith for "IntelliDrive2".
            /// </summary>
            public string Type { get; set; } = "none";
            public string FirmwareId { get; set; } = string.Empty;

            public FirmwareUpdateViewModel()
            {
                InstallUpdateCommand = new Command(OnInstallUpdateCommand);
                IsLoaded = true;
            }

            public ICommand InstallUpdateCommand { get; }

            /// <summary>
            /// When Type is "psp" nothing happens. Otherwise the connect view model gets its
            /// SmartProgrammerConnected handler before the page is pushed, so the handler is
            /// attached before the page is shown. The whole update then runs inside that handler.
            /// </summary>
            private void OnInstallUpdateCommand()
            {
                if (!Type.Equals("psp"))
                {
                    var vm = new ConnectSolderaSmartProgrammerViewModel();
                    vm.SmartProgrammerConnected += async (sender, e) =>
                    {
                        // If Connect returns false, the HUD is removed and navigation pops to the
                        // root page. The handler then returns without touching power modes.
                        var res = await e.SolderaSmartProgrammer.Connect();
                        if (!res)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                BrilaTor.Models.App.OnRemoveHud(this, new EventArgs());
                            });

                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Application.Current.MainPage.Navigation.PopToRootAsync();
                            });
                            return;
                        }

                        e.SolderaSmartProgrammer.UseManagedCars = false;

                        // This repeats the outer check, so it is always true here. Types other
                        // than XP5_1, SolderaSoundModul and IntelliDrive2* do nothing after
                        // connecting.
                        if (!Type.Equals("psp"))
                        {
                            // In every branch, response is set to false before its try block. So
                            // if downloading or sending throws, the swallowed exception leaves it
                            // false and the error alert is shown.
                            bool response;
                            byte[] bytes;
                            if (Type.Equals("XP5_1"))
                            {
                                // The progress object and the HUD arguments are kept in step by
                                // the PropertyChanged handler below, so the update call only has
                                // to write to progressState.
                                var progressState = new ProgressStateInfo() { Message = Translation.GetTranslation("progress.initialize") };
                                var hudEventArgs = new BrilaTor.EventArgs.ShowHudEventArgs
                                {
                                    HudType = BrilaTor.EventArgs.ShowHudEventArgs.eHudType.InfiniteProgressAndMessage,
                                    Progress = 1D,
                                    Message = progressState.Message,
                                };
                                // Copies each Message and Progress change into the same
                                // hudEventArgs instance already passed to OnShowHud. No new HUD
                                // event is raised for these changes.
                                progressState.PropertyChanged += (sender1, e1) =>
                                {
                                    hudEventArgs.Message = progressState.Message;
                                    hudEventArgs.Progress = progressState.Progress;
                                };
                                // Queued on the main thread: pop the connect page, wait 300 ms,
                                // then show the HUD. The handler goes on without waiting for this.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Application.Current.MainPage.Navigation.PopAsync();
                                    await Task.Delay(300);
                                    BrilaTor.Models.App.OnShowHud(this, hudEventArgs);
                                });
                                // The 600 ms wait outlasts the 300 ms delay inside the queued
                                // callback, which gives the pop and the HUD time to appear before
                                // power modes change.
                                await Task.Delay(600);
                                response = false;
                                try
                                {
                                    progressState.Message = Translation.GetTranslation("process.updating");

                                    // Fixed order: Off, then 8 s, RailProgBoost, 0.5 s, Monitoring
                                    // mode and 0.5 s. Only then are the firmware bytes downloaded
                                    // and sent. That is at least 9 s of waiting before the
                                    // transfer starts.
                                    e.SolderaSmartProgrammer.CommandStation.Mode = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerPowerMode.Off;
                                    progressState.Message = Translation.GetTranslation("process.dischargeEnergyStorage");
                                    await Task.Delay(8000);
                                    e.SolderaSmartProgrammer.CommandStation.Mode = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerPowerMode.RailProgBoost;
                                    await Task.Delay(500);
                                    await e.SolderaSmartProgrammer.CommandStation.UpdateRailV2Mode(CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerRailUpdateV2Mode.Monitoring);
                                    await Task.Delay(500);
                                    bytes = await Firmware.GetData();
                                    response = await e.SolderaSmartProgrammer.CommandStation.UpdateRailV2UpdateDecoderFirmware(bytes, 0, progressState);
                                    // Waits a further 5 s after the send returns before power goes
                                    // off, including when the send reports failure.
                                    await Task.Delay(5000);
                                }
                                catch (Exception) { }
                                // The rail leaves the boost mode after a failed download or call too.
                                try
                                {
                                    e.SolderaSmartProgrammer.CommandStation.Mode = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerPowerMode.Off;
                                }
                                catch (Exception) { }
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    BrilaTor.Models.App.OnRemoveHud(this, new EventArgs());
                                });
                                await Task.Delay(300);
                                // This branch also runs a reminder sequence: ReminderPowerA after
                                // a failure and ReminderPowerC after success. The failure alert is
                                // queued on the main thread after ReminderPowerA.
                                if (!response)
                                {
                                    await e.SolderaSmartProgrammer.CommandStation.InternalSequence(CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerSequence.ReminderPowerA);
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Application.Current.MainPage.DisplayAlert(Translation.GetTranslation("dialog.updateErrorTitle"), Translation.GetTranslation("dialog.updateErrorMessage"), Translation.GetTranslation("dialog.ok"));
                                    });
                                }
                                else
                                {
                                    await e.SolderaSmartProgrammer.CommandStation.InternalSequence(CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerSequence.ReminderPowerC);
                                }
                            }
                            else if (Type.Equals("SolderaSoundModul"))
                            {
                                // Only the connect page is popped here. The HUD is shown later,
                                // after the device choice, so the action sheet is not hidden
                                // behind it.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Application.Current.MainPage.Navigation.PopAsync();
                                    await Task.Delay(300);
                                });

                                // Nullable so that null can mean the user cancelled the choice.
                                // Psp is the value used when no choice is offered.
                                CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerSusiPowerDevice? device = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerSusiPowerDevice.Psp;
                                // The user is asked which device to power only when
                                // AvailableExtensions contains SolderaSmartTester.
                                if (Array.IndexOf(e.SolderaSmartProgrammer.CommandStation.AvailableExtensions, CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerExtensions.SolderaSmartTester) >= 0)
                                {
                                    // Used only as a signal. The main-thread callback sets device
                                    // and then cancels, and the wait below blocks this thread
                                    // until that happens. The value of device is then read through
                                    // the shared closure.
                                    var cts = new CancellationTokenSource();
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        var actions = new System.Collections.Generic.List<string>();

                                        var pst = Translation.GetTranslation("eSolderaSmartProgrammerExtensions.SolderaSmartTester");
                                        actions.Add(pst);
                                        var psp = Translation.GetTranslation("eSolderaSmartProgrammerExtensions.SolderaSmartProgrammer");
                                        actions.Add(psp);

                                        var action = await Application.Current.MainPage.DisplayActionSheet(Translation.GetTranslation("dialog.wdywtdTitle"), Translation.GetTranslation("dialog.cancel"), null, actions.ToArray());
                                        // Cancel or dismissing the sheet gives null or an empty
                                        // string. device becomes null, and the handler returns
                                        // before power changes or the HUD is shown.
                                        if (string.IsNullOrEmpty(action))
                                        {
                                            device = null;
                                        }
                                        else if (action.Equals(pst))
                                        {
                                            device = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerSusiPowerDevice.SolderaSmartTester;
                                        }
                                        else if (action.Equals(psp))
                                        {
                                            device = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerSusiPowerDevice.Psp;
                                        }

                                        cts.Cancel();
                                    });
                                    // A blocking wait, not an await: the thread running the
                                    // handler stays stuck until the callback calls cts.Cancel().
                                    WaitHandle.WaitAny(new[] { cts.Token.WaitHandle });
                                    if (!device.HasValue)
                                        return;
                                }
                                else
                                {
                                    device = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerSusiPowerDevice.Psp;
                                }
                                var progressState = new ProgressStateInfo() { Message = Translation.GetTranslation("progress.initialize") };
                                var hudEventArgs = new BrilaTor.EventArgs.ShowHudEventArgs
                                {
                                    HudType = BrilaTor.EventArgs.ShowHudEventArgs.eHudType.InfiniteProgressAndMessage,
                                    Progress = 1D,
                                    Message = progressState.Message,
                                };
                                progressState.PropertyChanged += (sender1, e1) =>
                                {
                                    hudEventArgs.Message = progressState.Message;
                                    hudEventArgs.Progress = progressState.Progress;
                                };
                                // Unlike the other two branches, there is no pop before the HUD,
                                // because the connect page was already popped at the start of this
                                // branch.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    BrilaTor.Models.App.OnShowHud(this, hudEventArgs);
                                });
                                await Task.Delay(600);
                                response = false;
                                try
                                {
                                    // Sequence: SusiExtCommand, 0.5 s, select the chosen SUSI
                                    // device, 0.5 s, then download and send. device.Value is safe
                                    // here because the null case returned earlier.
                                    e.SolderaSmartProgrammer.CommandStation.Mode = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerPowerMode.SusiExtCommand;
                                    await Task.Delay(500);
                                    e.SolderaSmartProgrammer.CommandStation.SusiDevice = device.Value;
                                    await Task.Delay(500);
                                    bytes = await Firmware.GetData();
                                    response = await e.SolderaSmartProgrammer.CommandStation.SusiUpdateFirmware(bytes, progressState);
                                }
                                catch (Exception) { }
                                // The power goes off and the HUD goes after a failed download or call too.
                                try
                                {
                                    // A 200 ms pause follows power-off inside the same try, so a
                                    // throw from setting Mode skips the pause.
                                    e.SolderaSmartProgrammer.CommandStation.Mode = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerPowerMode.Off;
                                    await Task.Delay(200);
                                }
                                catch (Exception) { }
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    BrilaTor.Models.App.OnRemoveHud(this, new EventArgs());
                                });
                                await Task.Delay(300);
                                // No reminder sequence runs in this branch; only the error alert
                                // is shown, and only on failure.
                                if (!response)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Application.Current.MainPage.DisplayAlert(Translation.GetTranslation("dialog.updateErrorTitle"), Translation.GetTranslation("dialog.updateErrorMessage"), Translation.GetTranslation("dialog.ok"));
                                    });
                                }
                            }
                            else if (Type.StartsWith("IntelliDrive2"))
                            {
                                // Entered for any Type beginning with "IntelliDrive2", for example
                                // both "IntelliDrive2" and any longer name with that prefix.
                                var progressState = new ProgressStateInfo() { Message = Translation.GetTranslation("progress.initialize") };
                                var hudEventArgs = new BrilaTor.EventArgs.ShowHudEventArgs
                                {
                                    HudType = BrilaTor.EventArgs.ShowHudEventArgs.eHudType.InfiniteProgressAndMessage,
                                    Progress = 1D,
                                    Message = progressState.Message,
                                };
                                progressState.PropertyChanged += (sender1, e1) =>
                                {
                                    hudEventArgs.Message = progressState.Message;
                                    hudEventArgs.Progress = progressState.Progress;
                                };
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Application.Current.MainPage.Navigation.PopAsync();
                                    await Task.Delay(300);
                                    BrilaTor.Models.App.OnShowHud(this, hudEventArgs);
                                });
                                await Task.Delay(600);

                                response = false;
                                try
                                {
                                    bytes = await Firmware.GetData();
                                    // The file is parsed before any power change, so a download or
                                    // parse exception skips straight past the mode switches with
                                    // response still false. Only the FirmwareData part of the
                                    // parsed file is sent.
                                    var firmwareFile = BrilaTor.Files.ZendalixFirmwareFile.Load(bytes);
                                    progressState.Message = Translation.GetTranslation("process.updating");
                                    // Off for 2 s, then RailOperation for 4 s before the send.
                                    // That is shorter than the 8 s discharge wait in the XP5_1
                                    // branch.
                                    e.SolderaSmartProgrammer.CommandStation.Mode = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerPowerMode.Off;
                                    await Task.Delay(2000);
                                    e.SolderaSmartProgrammer.CommandStation.Mode = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerPowerMode.RailOperation;
                                    await Task.Delay(4000);
                                    response = await e.SolderaSmartProgrammer.CommandStation.UpdateRailUpdateDecoderFirmwareV1(firmwareFile.FirmwareData, progressState);
                                }
                                catch (Exception) { }
                                // The rail goes off after a failed call too.
                                try
                                {
                                    e.SolderaSmartProgrammer.CommandStation.Mode = CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerPowerMode.Off;
                                }
                                catch (Exception) { }
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    BrilaTor.Models.App.OnRemoveHud(this, new EventArgs());
                                });
                                await Task.Delay(300);
                                if (!response)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Application.Current.MainPage.DisplayAlert(Translation.GetTranslation("dialog.updateErrorTitle"), Translation.GetTranslation("dialog.updateErrorMessage"), Translation.GetTranslation("dialog.ok"));
                                    });
                                }
                            }
                        }
                    };
                    var connectPage = new Views.Common.ConnectSolderaSmartProgrammerPage(vm);
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Application.Current.MainPage.Navigation.PushAsync(connectPage);
                    });
                }
            }

            /// <summary>
            /// On first read, GetSoftwareVersion runs synchronously through AsyncHelpers.RunSync
            /// and blocks the calling thread. The result is cached only when it is not null, so a
            /// null result is fetched again on the next read. The update handlers read it through
            /// Firmware.GetData().
            /// </summary>
            public SoftwareVersion Firmware
            {
                get
                {
                    if (firmware == null)
                        firmware = AsyncHelpers.RunSync(async () => await SoftwareVersion.GetSoftwareVersion(FirmwareId));
                    return firmware;
                }
            }

            /// <summary>
            /// Reading this property, for example from a binding, is what triggers the blocking
            /// fetch when Firmware has not yet been read.
            /// </summary>
            public string FirmwareVersion => Firmware.Version;
        }
    }
}
