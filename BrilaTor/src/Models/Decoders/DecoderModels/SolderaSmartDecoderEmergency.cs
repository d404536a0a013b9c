/*
 * Describes a SOLDERA SmartDecoder "Emergency" model and installs newer firmware on it over the
 * track through a SOLDERA SmartProgrammer. The constructor adds the decoder's output connectors.
 * FirmwareCheckUpdate fetches the firmware offered for the model's FirmwareId and caches it in
 * availableFirmware. UpdateFirmware relies on that cache: it compares the installed
 * FirmwareVersion with the cached version and, if the installed one is older, drives the
 * programmer through a timed power-off, update-mode, send and start sequence. It reports the
 * result through a task.
 */
using System;
using System.Threading.Tasks;
using BrilaTor.Enums;
using System.Threading;
using BrilaTor.Files;
using BrilaTor.Interfaces;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.DataStore;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using BrilaTor.Models.Decoders.DecoderModels.Abstracts;

namespace BrilaTor.Models.Decoders.DecoderModels
{
    public class SolderaSmartDecoderEmergency : SolderaDecoder
    {
        #region Field

        /// <summary>
        /// Firmware description fetched by FirmwareCheckUpdate; it stays null until a fetch
        /// succeeds, so each later check retries the fetch until one works.
        /// </summary>
        private SoftwareVersion availableFirmware;

        #endregion

        #region Properties

        public override uint NumberOfSupportedFunctions { get; } = 68u;

        #endregion

        #region Constructor

        public SolderaSmartDecoderEmergency(iCar car, DecoderModel model, ConfigurationVariable[] configurationVariables = null) : base(car, model, configurationVariables)
        {
            this.Name = "SOLDERA SmartDecoder -Emergency-";
            this.Model = model;

            // The three ABV outputs and AUX0_P2 are always added, all starting Off.
            this.Connectors.Add(new Connector(eConnectorLogical.ABV1, eConnectorType.Output, eConnectorState.Off));
            this.Connectors.Add(new Connector(eConnectorLogical.ABV2, eConnectorType.Output, eConnectorState.Off));
            this.Connectors.Add(new Connector(eConnectorLogical.ABV3, eConnectorType.Output, eConnectorState.Off));

            this.Connectors.Add(new Connector(eConnectorLogical.AUX0_P2, eConnectorType.Output, eConnectorState.Off));

            // Each AUXn_P2 output is added only when GetConnectorByName finds the matching
            // physical AUXn connector. For example, a decoder that has only AUX1 and AUX2 gains
            // AUX1_P2 and AUX2_P2 and nothing for AUX3 to AUX8.
            if (this.GetConnectorByName(eConnectorPhysical.AUX1) != null)
            {
                this.Connectors.Add(new Connector(eConnectorLogical.AUX1_P2, eConnectorType.Output, eConnectorState.Off));
            }
            if (this.GetConnectorByName(eConnectorPhysical.AUX2) != null)
            {
                this.Connectors.Add(new Connector(eConnectorLogical.AUX2_P2, eConnectorType.Output, eConnectorState.Off));
            }
            if (this.GetConnectorByName(eConnectorPhysical.AUX3) != null)
            {
                this.Connectors.Add(new Connector(eConnectorLogical.AUX3_P2, eConnectorType.Output, eConnectorState.Off));
            }
            if (this.GetConnectorByName(eConnectorPhysical.AUX4) != null)
            {
                this.Connectors.Add(new Connector(eConnectorLogical.AUX4_P2, eConnectorType.Output, eConnectorState.Off));
            }
            if (this.GetConnectorByName(eConnectorPhysical.AUX5) != null)
            {
                this.Connectors.Add(new Connector(eConnectorLogical.AUX5_P2, eConnectorType.Output, eConnectorState.Off));
            }
            if (this.GetConnectorByName(eConnectorPhysical.AUX6) != null)
            {
                this.Connectors.Add(new Connector(eConnectorLogical.AUX6_P2, eConnectorType.Output, eConnectorState.Off));
            }
            if (this.GetConnectorByName(eConnectorPhysical.AUX7) != null)
            {
                this.Connectors.Add(new Connector(eConnectorLogical.AUX7_P2, eConnectorType.Output, eConnectorState.Off));
            }
            if (this.GetConnectorByName(eConnectorPhysical.AUX8) != null)
            {
                this.Connectors.Add(new Connector(eConnectorLogical.AUX8_P2, eConnectorType.Output, eConnectorState.Off));
            }
        }

        #endregion

        #region Updates

        /// <summary>
        /// Returns true when an available firmware description is known. The fetch runs only while
        /// the cache is empty, so after one success no further lookups are made. A thrown exception
        /// or a null result both give false and leave the cache empty.
        /// </summary>
        public async Task<Boolean> FirmwareCheckUpdate()
        {
            if (this.availableFirmware == null)
            {
                // Retrieve available firmware version
                try
                {
                    this.availableFirmware = await SoftwareVersion.GetSoftwareVersion(this.Model.FirmwareId);
                }
                catch (Exception)
                {
                    // Failed to load the data.
                    return false;
                }
            }

            // Check if we could load the firmware
            return this.availableFirmware != null;
        }

        /// <summary>
        /// Resolves to true when the decoder was updated or is already current. Resolves to false
        /// when the programmer is not a SmartProgrammer, no firmware description could be fetched,
        /// the installed version is unknown, the file could not be loaded, or sending failed.
        /// </summary>
        public Task<Boolean> UpdateFirmware(IProgressState progressStateInfo = null)
        {
            TaskCompletionSource<Boolean> response = new TaskCompletionSource<bool>();

            // The work runs on a separate thread and this method returns at once. Callers observe
            // the outcome only through the returned task, which every branch completes with
            // SetResult before it returns.
            Thread updateThread = new Thread(async () =>
            {
                // The whole update needs the SmartProgrammer's power modes and rail-update calls,
                // so any other command station ends at once with false.
                if (this.Car.CommandStation is SolderaSmartProgrammer)
                {
                    // The update loads firmware data from the cached availableFirmware, so the
                    // cache has to be filled before anything else happens.
                    if (await this.FirmwareCheckUpdate())
                    {
                        // Enable event refresh, when the command station read a variable.
                        this.AutomaticReadConfigurationVariable = true;

                        // Check if there is an installed firmware version.
                        if (String.IsNullOrEmpty(this.FirmwareVersion))
                        {
                            // Without an installed version there is nothing to compare against, so
                            // the decoder is left untouched.
                            response.SetResult(false);
                            return;
                        }

                        // Compare local to live
                        if (new Version(this.FirmwareVersion) < new Version(this.availableFirmware.Version))
                        {
                            // Update with new firmware
                            this.AutoRefreshFunctionMappings = false;

                            try
                            {
                                if (progressStateInfo != null)
                                {
                                    progressStateInfo.Message = Translation.Translation.GetTranslation("progress.updateDownload", false);
                                }

                                // Downloads the firmware bytes and parses them. A null file means
                                // the data could not be used and leads to the false branch below,
                                // while a thrown exception goes to the catch.
                                SolderaDecoderFirmwareFile firmwareFile = SolderaDecoderFirmwareFile.Load(await this.availableFirmware.GetData());

                                if (progressStateInfo != null)
                                {
                                    progressStateInfo.Message = Translation.Translation.GetTranslation("progress.updateInstall", false);
                                }

                                if (firmwareFile != null)
                                {
                                    // Switch to programming mode
                                    SolderaSmartProgrammer commandStation = this.Car.CommandStation as SolderaSmartProgrammer;

                                    if (progressStateInfo != null)
                                    {
                                        progressStateInfo.Message = Translation.Translation.GetTranslation("process.updating", false);
                                    }

                                    // The flag is assigned only where the try block completes
                                    // normally. If any programmer call throws, the finally still
                                    // powers off and the exception goes on to the outer catch,
                                    // which returns false.
                                    Boolean firmwareUpdateOk;
                                    try
                                    {
                                        // The pauses between mode changes give the programmer time
                                        // to settle. The order is: power off, enter
                                        // UpdateOverTrackV2, select DecoderData, send the file,
                                        // then start the application.
                                        commandStation.Mode = eSolderaSmartProgrammerPowerMode.PowerOff;

                                        await Task.Delay(1000);

                                        // Set rail mode to firmware update
                                        commandStation.Mode = eSolderaSmartProgrammerPowerMode.UpdateOverTrackV2;

                                        await Task.Delay(500);

                                        await commandStation.UpdateRailV2Mode(eSolderaSmartProgrammerRailUpdateV2Mode.DecoderData);

                                        await Task.Delay(500);

                                        // Send firmware to rail
                                        firmwareUpdateOk = await commandStation.UpdateRailV2UpdateDecoderFirmware(firmwareFile.FileData, 0, progressStateInfo);

                                        // Another pause before the start command, so the decoder
                                        // can finish handling the data it just received.
                                        await Task.Delay(1000);

                                        // Start application
                                        await commandStation.UpdateRailStartApplication();

                                        await Task.Delay(1000);
                                    }
                                    finally
                                    {
                                        // Switch off command station power, also after a failed call
                                        commandStation.Mode = eSolderaSmartProgrammerPowerMode.PowerOff;
                                    }

                                    // A failed transfer restores automatic function-mapping
                                    // refresh before reporting false, just as every other exit
                                    // after the flag was cleared does.
                                    if (!firmwareUpdateOk)
                                    {
                                        this.AutoRefreshFunctionMappings = true;
                                        response.SetResult(false);
                                        return;
                                    }

                                    await Task.Delay(1000); // Give the decoder processor some time to start up.

                                    // Clear current firmware version (will be loaded on demand later)
                                    this.FirmwareVersion = null;
                                    // Refresh was turned off for the duration of the update and is
                                    // turned back on only once the decoder has had time to
                                    // restart.
                                    this.AutoRefreshFunctionMappings = true;

                                    response.SetResult(true);
                                    return;
                                }
                                else
                                {
                                    // The data could not be parsed into a firmware file, so
                                    // nothing was sent to the decoder.
                                    this.AutoRefreshFunctionMappings = true;
                                    response.SetResult(false);
                                    return;
                                }
                            }
                            catch (Exception)
                            {
                                // A failed download or programmer call ends the update as failed.
                                this.AutoRefreshFunctionMappings = true;
                                // No return is needed here, because execution falls through to the
                                // end of the lambda after the task is completed.
                                response.SetResult(false);
                            }
                        }
                        else
                        {
                            // Firmware is uptodate.
                            response.SetResult(true);
                            // The "up to date" path never cleared AutoRefreshFunctionMappings, so
                            // there is nothing to restore here.
                            return;
                        }

                    }
                    else
                    {
                        // FirmwareCheckUpdate could not supply a firmware description, so there is
                        // nothing to compare with or install.
                        response.SetResult(false);
                        return;
                    }
                }
                else
                {
                    // Updates can only be installed over SOLDERA SmartProgrammer.
                    response.SetResult(false);
                    return;
                }
            });

            // The caller gets the task below straight away, while the update work runs
            // independently of it.
            updateThread.Start();

            return response.Task;
        }

        #endregion


    }
}
