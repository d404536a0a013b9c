/*
 * Identifies the decoder on the programmer's track and gathers its details into a DecoderDetail
 * for the caller. ReadDecoderDetail runs all work on a background task and returns the task of a
 * completion source. That task receives a filled SolderaSmartProgrammerDecoderDetail, or null on
 * cancellation, a short address of zero, or an exception. It reads CV29 first in POM mode
 * (ProgMain) and then on the programming track. It then reads the address, CV7, CV8 and the
 * identity CVs through a probe Locomotive's Decoder, and picks a DecoderModel database entry from
 * connector data or from an ID built of CVs 257 to 264. Power modes on CommandStation are switched
 * with fixed pauses between steps, and every exit from the main try block sets PowerMode to Stop.
 */
using System.Threading;
using System.Threading.Tasks;
using PriteDor.Interfaces.CommandStation;
using System;
using BrilaTor.Enums;
using System.Linq;
using BrilaTor.Models.DataStore;
using BrilaTor.Models;
using System.Globalization;
using BrilaTor.Models.Abstracts;
using System.Collections.Generic;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using static PriteDor.Models.Implementions.EsuPlatform2Base;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartProgrammer : IDecoderDetail
    {
        /// <summary>
        /// data is passed to the probe Locomotive. When it is null or empty, the decoder's address
        /// is read into DecoderAddress; otherwise that step is skipped. cancellationTokenSource is
        /// polled, not registered, so a cancel acts only at the next check point, and the result is
        /// then null rather than a cancelled task.
        /// </summary>
        public Task<IDecoderDetail> ReadDecoderDetail(string data, CancellationTokenSource cancellationTokenSource = null)
        {
            // The result is delivered through this completion source and not through the Task.Run
            // task, so early exits can complete it with null.
            TaskCompletionSource<IDecoderDetail> response = new TaskCompletionSource<IDecoderDetail>();

            // launchTask is neither awaited nor returned, so the work runs on the thread pool
            // while the caller waits on response.Task.
            var launchTask = Task.Run(async () =>
            {
                // create a generic car object
                iCar car = new Locomotive(this.CommandStation, data, null);
                // The probe car only provides its Decoder for the CV reads below; removing it
                // keeps it out of CommandStation.Cars.
                this.CommandStation.Cars.Remove(car);

                // Zero doubles as "not read": after the first loop, a value of zero, whether read
                // or left from here, leads to the programming-track attempt.
                byte cv29 = 0x00;

                // try to read in POM mode
                this.CommandStation.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
                // ProgMain is set and given 500 ms before the first read, so the mode change can
                // take effect.
                await Task.Delay(500);

                int errorCounter = 0;
                // Up to four attempts with a 500 ms pause after each failure; the loop leaves on
                // the first read that does not throw.
                while (errorCounter < 4)
                {
                    errorCounter += 1;

                    try
                    {
                        // Reads CV29 of address 0 in POM mode. A successful read also marks the
                        // decoder as RailCom-capable, which is set only on this path.
                        cv29 = (await this.CommandStation.DccConfigurationVariablePomModeRead(0, 29)).Value;
                        car.Decoder.IsSupportingRailcom = true;

                        break;
                    }
                    catch (Exception ex)
                    {
                        await Task.Delay(500);
                    }
                }

                // try to read in prog mode if it's failed in POM mode
                if (cv29 == 0x00)
                {
                    // switch power mode
                    this.CommandStation.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;

                    errorCounter = 0;
                    // Same retry scheme on the programming track: four attempts, 500 ms after each
                    // failure. If all fail, cv29 stays zero, so bit 5 is clear and the
                    // short-address path is taken below.
                    while (errorCounter < 4)
                    {
                        errorCounter += 1;

                        try
                        {
                            cv29 = (await this.CommandStation.DccConfigurationVariableProgModeRead(29)).Value;

                            break;
                        }
                        catch (Exception ex)
                        {
                            await Task.Delay(500);
                        }
                    }
                }

                // enable automatic reading of configuration variable
                car.Decoder.AutomaticReadConfigurationVariable = true;

                // Any exception from here on is caught at the end, which stops power and completes
                // with null instead of faulting the returned task.
                try
                {
                    // The detail object is filled step by step; fields never assigned keep their
                    // defaults in the result.
                    DecoderDetail decoderDetail = new SolderaSmartProgrammerDecoderDetail(this);

                    errorCounter = 0;

                    // Bit 5 of CV29 (mask 0x20) chooses the address CVs. For example, CV29 = 0x26
                    // has the bit set and takes the long address from CV17 and CV18, while 0x06
                    // reads the short address from CV1.
                    if (string.IsNullOrEmpty(data)) // decoder is PoM readable
                    {
                        // read address
                        if ((cv29 & 0x20) == 0x00)
                        {
                            // short address
                            car.Decoder.Address = car.Decoder.GetConfigurationVariable(0, 0, 1, eConfigurationVariableType.Address).Value.GetValueOrDefault();

                            // if the address is 0, there is no decoder connected on the track
                            if (car.Decoder.Address == 0)
                            {
                                // A short address of zero is taken as "no decoder on the track".
                                // The request ends with null here, with the power off.
                                this.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;
                                response.SetResult(null);
                                return;
                            }
                        }
                        else
                        {
                            // long address
                            byte cv17 = car.Decoder.GetConfigurationVariable(0, 0, 17, eConfigurationVariableType.Byte).Value.GetValueOrDefault();
                            byte cv18 = car.Decoder.GetConfigurationVariable(0, 0, 18, eConfigurationVariableType.Byte).Value.GetValueOrDefault();

                            // ConvertLongAddress combines the two bytes into one address; a CV
                            // that gives no value counts as 0 here.
                            car.Decoder.Address = iDecoder.ConvertLongAddress(cv17, cv18);
                        }

                        // fix error with broken decoders
                        if (car.Decoder.Address == 16383)
                        {
                            // A decoded address of 16383 is replaced by 3 before it is reported.
                            car.Decoder.Address = 3;
                        }

                        // DecoderAddress is assigned only on this path, so a caller that passes
                        // data gets it unset.
                        decoderDetail.DecoderAddress = car.Decoder.Address.ToString();
                        
                        // Every cancellation check below has this shape: stop power, complete with
                        // null, leave. They sit between the CV reads, so a cancel waits at most
                        // for the read in progress.
                        if ((cancellationTokenSource != null) && cancellationTokenSource.IsCancellationRequested)
                        {
                            this.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;
                            response.SetResult(null);
                            return;
                        }
                    }

                    if ((cancellationTokenSource != null) && cancellationTokenSource.IsCancellationRequested)
                    {
                        this.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;
                        response.SetResult(null);
                        return;
                    }

                    // CV8 is kept as a decimal string, for example 85 becomes "85", which is the
                    // form the manufacturer test below compares against.
                    decoderDetail.ManufacturerId = car.Decoder.GetConfigurationVariable(0, 0, 8, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString();

                    if ((cancellationTokenSource != null) && cancellationTokenSource.IsCancellationRequested)
                    {
                        this.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;
                        response.SetResult(null);
                        return;
                    }

                    // CV7 also goes in as a decimal string. For XP5_1 decoders it is replaced
                    // further down by a three-part version read from CVs 280 to 282.
                    decoderDetail.Model = car.Decoder.GetConfigurationVariable(0, 0, 7, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString();

                    if ((cancellationTokenSource != null) && cancellationTokenSource.IsCancellationRequested)
                    {
                        this.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;
                        response.SetResult(null);
                        return;
                    }

                    // Firmware keeps the plain CV7 text, while Model may later gain a version form
                    // and an update label.
                    decoderDetail.Firmware = decoderDetail.Model;

                    // Model holds a byte value, so the prefixed text always parses. For example,
                    // "7" becomes "07" and gives 7, so manufacturer 85 with model 7 takes this
                    // shortcut, while "12" gives 12 and falls through to the normal lookup.
                    if (decoderDetail.ManufacturerId.Equals("85") && Byte.Parse("0" + decoderDetail.Model) < 10)
                    {
                        // This branch skips the identity CVs and fills the detail from a fixed
                        // database entry. If GetDecoderModel returns null, the member accesses
                        // below throw and the outer catch ends the request with null.
                        var defaultDecoderModel = await DecoderModel.GetDecoderModel("A2000000", "380C3C29");
                        decoderDetail.DatabaseEntry = defaultDecoderModel;

                        // Socket holds the connector number as text and is cast straight to
                        // eConnectorPlug; non-numeric text throws and leads to the null result.
                        decoderDetail.ConnectorPlug = (eConnectorPlug)Int32.Parse(defaultDecoderModel.Socket);
                        // The first two hex digits of Manufacturer become the decimal id. For
                        // example, "A2000000" gives "A2", which is 162. The name is that
                        // manufacturer's in the NMRA table.
                        decoderDetail.ManufacturerId = int.Parse(defaultDecoderModel.Manufacturer.Substring(0, 2), System.Globalization.NumberStyles.HexNumber).ToString();
                        decoderDetail.ManufacturerName = (await NmraManufacturer.GetNmraManufacturer(int.Parse(defaultDecoderModel.Manufacturer.Substring(0, 2), System.Globalization.NumberStyles.HexNumber)))?.Name;
                        decoderDetail.Product = defaultDecoderModel.Name;

                        // This path returns without reading the serial or the assembly date. It
                        // completes the result first and sets power to Stop afterwards.
                        response.SetResult(decoderDetail);

                        this.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;

                        return;
                    }

                    // Interim manufacturer text is CV257 (read with first arguments 0 and 255) as
                    // two hex digits, for example 0x0A gives "0A". It is replaced when a database
                    // model is found.
                    decoderDetail.ManufacturerName = car.Decoder.GetConfigurationVariable(0, 255, 257, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2");

                    if ((cancellationTokenSource != null) && cancellationTokenSource.IsCancellationRequested)
                    {
                        this.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;
                        response.SetResult(null);
                        return;
                    }

                    // Stays null unless one of the lookups below finds an entry. Null leads to the
                    // typed-file-id product and skips the article-number blocks.
                    DecoderModel decoderModel = null;
                    
                    // force detection for SOLDERA Sound decoders
                    byte? cv_susi_900 = null;

                    try
                    {
                        // One extended POM read returns a byte array, and indexes 1 to 3 are used:
                        // [3] must equal 0x33 for the data to count, [1] == 0x01 marks sound, and
                        // [2] selects the connector. A throwing read or a short array lands in the
                        // empty catch and leaves decoderModel null.
                        var sf_config = await this.CommandStation.DccConfigurationVariableXPomModeRead(0, 0xFF, 9, 0x10);

                        // check standard data
                        if (sf_config.Value[3] == 0x33)
                        {
                            bool tmpIsSound = sf_config.Value[1] == 0x01;
                            bool tmpIsZCC = false;
                            string connector = string.Empty;

                            // Codes outside the listed ones leave connector empty. The ZCC codes
                            // set a connector but also tmpIsZCC. In both cases the database lookup
                            // below is skipped.
                            switch(sf_config.Value[2])
                            {
                                case 0x01:
                                    // 8 pole
                                    connector = "65822";
                                    break;

                                case 0x02:
                                    // 6 pole
                                    connector = "65816";
                                    break;

                                case 0x03:
                                    // non-standard plug
                                    connector = (tmpIsSound) ? "6621" : "662";
                                    break;

                                case 0x04:
                                    // next 18
                                    connector = "36511";
                                    break;

                                case 0x08:
                                    // 8 pole ZCC
                                    connector = "65822";
                                    tmpIsZCC = true;
                                    break;

                                case 0x09:
                                    // 6 pole ZCC
                                    connector = "65816";
                                    tmpIsZCC = true;
                                    break;

                                case 0x0A:
                                    // non-standard plug ZCC
                                    connector = "662";
                                    tmpIsZCC = true;
                                    break;
                            }

                            if (!string.IsNullOrEmpty(connector) && !tmpIsZCC)
                            {
                                // Takes the first XP5_1 row whose Socket text equals the connector
                                // and whose sound flag matches. If no row matches, decoderModel
                                // stays null and the ID lookup runs next.
                                var whereModel = await BrilaTor.Models.App.Database.Table<DecoderModel>().Where(model => (model.Class == "XP5_1") && (model.Socket == connector) && (model.HasFeatureSolderaSound == tmpIsSound)).FirstOrDefaultAsync();

                                if (whereModel != null)
                                {
                                    decoderModel = whereModel;
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // getting through all
                    }

                    // Reached when the connector lookup found nothing, which includes every ZCC or
                    // unlisted connector code.
                    if (decoderModel == null)
                    {
                        // The key is two eight-digit hex strings, one from CVs 257 to 260 and one
                        // from CVs 261 to 264, each byte as two uppercase digits in CV order. For
                        // example, 0x01, 0x02, 0x03 and 0x0A give "0102030A". CVs that give no
                        // value count as 0 and become "00".
                        decoderModel = await DecoderModel.GetDecoderModel(string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", car.Decoder.GetConfigurationVariable(0, 255, 257, eConfigurationVariableType.Byte).Value.GetValueOrDefault(), car.Decoder.GetConfigurationVariable(0, 255, 258, eConfigurationVariableType.Byte).Value.GetValueOrDefault(), car.Decoder.GetConfigurationVariable(0, 255, 259, eConfigurationVariableType.Byte).Value.GetValueOrDefault(), car.Decoder.GetConfigurationVariable(0, 255, 260, eConfigurationVariableType.Byte).Value.GetValueOrDefault()), string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", car.Decoder.GetConfigurationVariable(0, 255, 261, eConfigurationVariableType.Byte).Value.GetValueOrDefault(), car.Decoder.GetConfigurationVariable(0, 255, 262, eConfigurationVariableType.Byte).Value.GetValueOrDefault(), car.Decoder.GetConfigurationVariable(0, 255, 263, eConfigurationVariableType.Byte).Value.GetValueOrDefault(), car.Decoder.GetConfigurationVariable(0, 255, 264, eConfigurationVariableType.Byte).Value.GetValueOrDefault()));

                        if ((cancellationTokenSource != null) && cancellationTokenSource.IsCancellationRequested)
                        {
                            this.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;
                            response.SetResult(null);
                            return;
                        }

                        // A model found by ID gets a second pass. IntelliDrive2ERR and XP5_1
                        // recheck the connector, and other classes with ModelAsSound probe CV900
                        // for an add-on module.
                        if (decoderModel != null)
                        {
                            // recheck for non-standard connectors like Next18 or PluX22
                            if ((decoderModel.Class.Equals("IntelliDrive2ERR") == true) || (decoderModel.Class.Equals("XP5_1") == true))
                            {
                                try
                                {
                                    // Reads the same fields as the extended POM read above, as
                                    // single CVs with first arguments 0xFF and 0x09. CV276 is
                                    // tested like index 3, CV274 like index 1 and CV275 like index
                                    // 2. A match replaces the ID-found model with the XP5_1 row
                                    // for this connector.
                                    if (car.Decoder.GetConfigurationVariable((byte)0xFF, (byte)0x09, 276, eConfigurationVariableType.Byte).Value.GetValueOrDefault() == 0x33)
                                    {
                                        bool tmpIsSound = false;
                                        bool tmpIsZCC = false;
                                        string connector = string.Empty;

                                        tmpIsSound = car.Decoder.GetConfigurationVariable((byte)0xFF, (byte)0x09, 274, eConfigurationVariableType.Byte).Value.GetValueOrDefault() == 0x01;

                                        switch (car.Decoder.GetConfigurationVariable((byte)0xFF, (byte)0x09, 275, eConfigurationVariableType.Byte).Value.GetValueOrDefault())
                                        {
                                            case 0x01:
                                                // 8 pole
                                                connector = "65822";
                                                break;

                                            case 0x02:
                                                // 6 pole
                                                connector = "65816";
                                                break;

                                            case 0x03:
                                                // non-standard plug
                                                connector = (tmpIsSound) ? "6621" : "662";
                                                break;

                                            case 0x04:
                                                // next 18
                                                connector = "36511";
                                                break;

                                            case 0x08:
                                                // 8 pole ZCC
                                                connector = "65822";
                                                tmpIsZCC = true;
                                                break;

                                            case 0x09:
                                                // 6 pole ZCC
                                                connector = "65816";
                                                tmpIsZCC = true;
                                                break;

                                            case 0x0A:
                                                // non-standard plug ZCC
                                                connector = "662";
                                                tmpIsZCC = true;
                                                break;
                                        }

                                        // Same filter as the first connector lookup; with no
                                        // matching row, the model found by ID is kept.
                                        if (!string.IsNullOrEmpty(connector) && !tmpIsZCC)
                                        {
                                            var whereModel = await BrilaTor.Models.App.Database.Table<DecoderModel>().Where(model => (model.Class == "XP5_1") && (model.Socket == connector) && (model.HasFeatureSolderaSound == tmpIsSound)).FirstOrDefaultAsync();

                                            if (whereModel != null)
                                            {
                                                decoderModel = whereModel;
                                            }
                                        }
                                    }
                                }
                                catch(Exception ex)
                                {
                                    // not available on all decoders like "Next 18"
                                }
                            }
                            else if (!string.IsNullOrEmpty(decoderModel.ModelAsSound))
                            {
                                // switch power mode to prog
                                // we need this for the high power detection for SOLDERA SOUND decoders
                                if (this.CommandStation.Mode != eSolderaSmartProgrammerPowerMode.ProgTrack)
                                {
                                    // The CV900 read runs on the programming track. The 300 ms
                                    // pause lets the mode settle and is skipped when the track is
                                    // already in that mode.
                                    this.CommandStation.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
                                    
                                    await Task.Delay(300);
                                }

                                // Four attempts. A failed CV1021 write is ignored, so only a
                                // throwing CV900 read causes a retry, and the first successful
                                // read ends the loop whatever its value.
                                for (errorCounter = 0; errorCounter < 4; errorCounter++)
                                {
                                    try
                                    {
                                        try
                                        {
                                            // send an old command to go in programming mode "Resume support kit"
                                            // so do it "blind"!!
                                            await Task.Delay(100);
                                            // The write of 0 to CV1021 is sent without relying on
                                            // its answer; the 100 ms pauses space it from the read
                                            // that follows.
                                            await this.CommandStation.DccConfigurationVariableProgModeWrite(1021, 0x00);
                                        }
                                        catch(Exception ex)
                                        {
                                            // getting through all
                                        }

                                        await Task.Delay(100);
                                        cv_susi_900 = (await this.CommandStation.DccConfigurationVariableProgModeRead(900)).Value;
                                        // A zero reading becomes null, so "read 0" and "no answer"
                                        // both count as no module; any non-zero byte counts as an
                                        // answer.
                                        if (cv_susi_900 == 0x00) cv_susi_900 = null;

                                        break;                                        
                                    }
                                    catch(Exception ex)
                                    {
                                        // getting through all
                                    }
                                }

                                // use the sound variant of the decoder model if the sound module answered
                                if (cv_susi_900.HasValue && !decoderModel.HasFeatureSolderaSound && !string.IsNullOrEmpty(decoderModel.ModelAsSound))
                                {
                                    // Switches to the model named by ModelAsSound only when the
                                    // current model lacks the sound flag; a null lookup keeps the
                                    // current model.
                                    var soundDecoderModel = await DecoderModel.GetDecoderModel("A2000000", decoderModel.ModelAsSound);

                                    if (soundDecoderModel != null)
                                    {
                                        decoderModel = soundDecoderModel;
                                    }
                                }
                            }
                        }
                    }

                    if (decoderModel != null)
                    {
                        // From here on, the detail is filled from the chosen database entry rather
                        // than from CV7 and CV8.
                        decoderDetail.DatabaseEntry = decoderModel;

                        if (decoderModel.Class.Equals("XP5_1") == true)
                        {
                            // For XP5_1, Model becomes CVs 280, 281 and 282 joined by dots in
                            // decimal, for example 1, 4 and 12 give "1.4.12". The version check
                            // below uses this text.
                            decoderDetail.Model = string.Format("{0}.{1}.{2}", car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 280, eConfigurationVariableType.Byte).Value.GetValueOrDefault(), car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 281, eConfigurationVariableType.Byte).Value.GetValueOrDefault(), car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 282, eConfigurationVariableType.Byte).Value.GetValueOrDefault());
                        }

                        try
                        {
                            // A failing parse leaves ConnectorPlug at its default and the read
                            // continues.
                            decoderDetail.ConnectorPlug = (eConnectorPlug)Int32.Parse(decoderModel.Socket);
                        }
                        catch(Exception ex)
                        {
                            // do nothing for the moment, we need the info of the "socket" from the DB
                        }
                        
                        // Same hex-prefix conversion as in the shortcut branch. A Manufacturer
                        // shorter than two characters throws into the outer catch, which ends the
                        // request with null.
                        decoderDetail.ManufacturerId = int.Parse(decoderModel.Manufacturer.Substring(0, 2), NumberStyles.HexNumber).ToString();
                        decoderDetail.ManufacturerName = (await NmraManufacturer.GetNmraManufacturer(int.Parse(decoderModel.Manufacturer.Substring(0, 2), NumberStyles.HexNumber)))?.Name;

                        decoderDetail.Product = decoderModel.Name;

                        // check per hardware for medium wave
                        if (!decoderModel.HasFeatureSolderaSound)
                        {
                            // check for 162
                            if (cv_susi_900 == 162)
                            {
                                // Reached only when CV900 answered 162. cv_susi_900 is set only in
                                // the ModelAsSound branch, so for other models it stays null and
                                // this is skipped.
                                var mediumWaveDecoderModel = await DecoderModel.GetDecoderModel("A2000000", "24165000");
                                // The product name of the add-on module is appended on a second
                                // line, when the database knows it.
                                if (mediumWaveDecoderModel != null)
                                    decoderDetail.Product = string.Format("{0}\n + {1}", decoderDetail.Product, mediumWaveDecoderModel.Name);
                            }
                        }

                        // switch power mode to prog if the decoder on non booster mode
                        if (this.CommandStation.Mode != eSolderaSmartProgrammerPowerMode.ProgTrack)
                        {
                            // When the track is not in ProgTrack, power goes Off for 2000 ms, then
                            // ProgTrack with 300 ms to settle. If the CV900 probe already switched
                            // to ProgTrack, no cycling happens.
                            this.CommandStation.Mode = eSolderaSmartProgrammerPowerMode.Off;
                            await Task.Delay(2000);
                            
                            this.CommandStation.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
                            await Task.Delay(300);
                        }

                        // check cv 980 + datamapping
                        byte? cv_susi_980 = null;
                        // Same retry and blind-write scheme as the CV900 probe, here for CV980. It
                        // runs for every model found, not only for models with ModelAsSound.
                        for (errorCounter = 0; errorCounter < 4; errorCounter++)
                        {
                            try
                            {
                                try
                                {
                                    // send an old command to go in programming mode "Resume support kit"
                                    // so do it "blind"!!
                                    await Task.Delay(100);
                                    await this.CommandStation.DccConfigurationVariableProgModeWrite(1021, 0x00);
                                }
                                catch(Exception ex)
                                {
                                    // getting through all
                                }

                                await Task.Delay(100);
                                cv_susi_980 = (await this.CommandStation.DccConfigurationVariableProgModeRead(980)).Value;
                                if (cv_susi_980 == 0x00) cv_susi_980 = null;

                                break;                                        
                            }
                            catch(Exception ex)
                            {
                                // getting through all
                            }
                        }

                        // Same second-line product suffix as for CV900, with a different database
                        // key; a null lookup leaves Product unchanged.
                        if (cv_susi_980 == 162)
                        {
                            var mediumWaveDecoderModel = await DecoderModel.GetDecoderModel("A2000000", "5049435F");
                            if (mediumWaveDecoderModel != null)
                                decoderDetail.Product = string.Format("{0}\n + {1}", decoderDetail.Product, mediumWaveDecoderModel.Name);
                        }

                        if (!string.IsNullOrEmpty(decoderModel.FirmwareId))
                        {
                            // Only models with a FirmwareId are checked. If no software version is
                            // found, the update fields stay unset and Model is unchanged.
                            var softwareVersion = await SoftwareVersion.GetSoftwareVersion(decoderModel.FirmwareId);

                            if (softwareVersion != null)
                            {
                                string[] tmpSoftwareVersion = string.Format("{0}.0.0.0.0", decoderDetail.Model).Split(Convert.ToChar("."));

                                decoderDetail.IsFirmwareUpdateAvailable = new Version(softwareVersion.Version) > new Version(string.Format("{0}.{1}.{2}.{3}", tmpSoftwareVersion[0], tmpSoftwareVersion[1], tmpSoftwareVersion[2], tmpSoftwareVersion[3]));
                                decoderDetail.FirmwareUpdateInformation = softwareVersion.ReleaseNotes.Translation;

                                // Model becomes "<version> - <label>", with the translated text
                                // for one of the two keys; Firmware still holds the plain CV7
                                // text.
                                decoderDetail.Model = string.Format("{0} - {1}", decoderDetail.Model, BrilaTor.Translation.Translation.GetTranslation((decoderDetail.IsFirmwareUpdateAvailable == true) ? "label.updateAvailable" : "label.updateCurrentVersion"));
                            }
                        }
                    }
                    else
                    {
                        // non standard decoder
                        // "typed file id"
                        decoderDetail.Product = car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 261, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2") + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 262, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2") + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 263, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2") + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 264, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2");
                    }

                    // Serial joins CVs 268 down to 265 as hex, highest CV first: 0x12, 0x34, 0x56
                    // and 0x78 give "12345678". It is read for every decoder, including those
                    // without a database model.
                    decoderDetail.Serial = car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 268, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2") + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 267, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2") + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 266, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2") + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 265, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2");

                    // check if it's an IntelliDrive 2xxx decoder
                    if ((decoderModel != null) && ((decoderModel.Class.Equals("IntelliDrive2") == true) || (decoderModel.Class.Equals("IntelliDrive2small") == true) || (decoderModel.Class.Equals("IntelliDrive2large") == true) || (decoderModel.Class.Equals("IntelliDrive2LowVoltage") == true) || (decoderModel.Class.Equals("IntelliDrive2smallLowVoltage") == true) || (decoderModel.Class.Equals("IntelliDrive2largeLowVoltage") == true)))
                    {
                        // soldera article number (internal data)
                        decoderDetail.SolderaArticleNumber = string.Format("{0}{1}{2}{3}", (car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 315, eConfigurationVariableType.Byte).Value.GetValueOrDefault()).ToString("D2"), (car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 316, eConfigurationVariableType.Byte).Value.GetValueOrDefault()).ToString("D2"), (car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 317, eConfigurationVariableType.Byte).Value.GetValueOrDefault()).ToString("D2"), (car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 318, eConfigurationVariableType.Byte).Value.GetValueOrDefault()).ToString("D2")).TrimStart(new Char[] { '0' });

                        // check decoder for sound
                        if (decoderModel != null)
                        {
                            // The article number above joins CVs 315 to 318 as two-digit decimals
                            // and trims leading zeros: 0, 5, 12 and 34 give "00051234" and then
                            // "51234". FormatString then receives CV319 * 256 + CV320, for example
                            // 1 and 44 give 300. IsSound copies the database flag and is set only
                            // in these two class groups.
                            decoderDetail.IsSound = decoderModel.HasFeatureSolderaSound;
                        }

                        // soldera article number (as string)
                        decoderDetail.SolderaArticleNumber = SolderaProductInformation.FormatString(decoderDetail.SolderaArticleNumber, (car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 319, eConfigurationVariableType.Byte).Value.GetValueOrDefault() * 256) + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 320, eConfigurationVariableType.Byte).Value.GetValueOrDefault(), false);
                    }
                    // check if it's an IntelliDrive 2 ERR decoder
                    else if ((decoderModel != null) && ((decoderModel.Class.Equals("IntelliDrive2ERR") == true) || (decoderModel.Class.Equals("XP5_1") == true)))
                    {
                        // soldera article number (internal data)
                        decoderDetail.SolderaArticleNumber = string.Format("{0}{1}{2}{3}", (car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 314, eConfigurationVariableType.Byte).Value.GetValueOrDefault()).ToString("D2"), (car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 315, eConfigurationVariableType.Byte).Value.GetValueOrDefault()).ToString("D2"), (car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 316, eConfigurationVariableType.Byte).Value.GetValueOrDefault()).ToString("D2"), (car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 317, eConfigurationVariableType.Byte).Value.GetValueOrDefault()).ToString("D2")).TrimStart(new Char[] { '0' });

                        // check decoder for sound
                        if (decoderModel != null)
                        {
                            // This group uses the same layout one CV lower: CVs 314 to 317 for the
                            // digits, and CV318 * 256 + CV319 for the number passed to
                            // FormatString.
                            decoderDetail.IsSound = decoderModel.HasFeatureSolderaSound;
                        }

                        // soldera article number (as string)
                        decoderDetail.SolderaArticleNumber = SolderaProductInformation.FormatString(decoderDetail.SolderaArticleNumber, (car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 318, eConfigurationVariableType.Byte).Value.GetValueOrDefault() * 256) + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 319, eConfigurationVariableType.Byte).Value.GetValueOrDefault(), false);
                    }

                    // The base DateTime is fixed, and the CV value below is added to it as
                    // seconds.
                    var date = new DateTime(2000, 1, 1, 0, 0, 0);
                    // CVs 272 down to 269 form one hex number, highest CV first. For example,
                    // 0x01, 0x00, 0x00 and 0x00 give "01000000", which is 16777216 seconds.
                    // ToLongDateString formats the date in the current culture.
                    date = date.AddSeconds(int.Parse(car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 272, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2") + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 271, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2") + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 270, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2") + car.Decoder.GetConfigurationVariable((byte)0x00, (byte)0xFF, 269, eConfigurationVariableType.Byte).Value.GetValueOrDefault().ToString("X2"), System.Globalization.NumberStyles.HexNumber));
                    decoderDetail.AssembledDate = date.ToLongDateString();

                    // Power stops and 300 ms pass before the result is published, so code that
                    // continues on completion finds the track already off.
                    this.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;

                    await Task.Delay(300);

                    response.SetResult(decoderDetail);
                }
                catch (Exception ex)
                {
                    // Any exception from the main block ends here, including parse failures and
                    // null models: power stops, 300 ms pass, then the result is null.
                    this.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;

                    await Task.Delay(300);

                    response.SetResult(null);
                }
            });

            // Returned at once; it completes only when one of the SetResult calls inside the
            // background task runs.
            return response.Task;
        }
    }
}
