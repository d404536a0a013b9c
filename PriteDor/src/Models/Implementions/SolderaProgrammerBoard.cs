/*
 * Reads a decoder's identity through the library programmer-board station and returns it as an
 * EsuPlatform2Base.DecoderDetail. ReadDecoderDetail returns a task at once, and a pool-thread
 * delegate completes it. That delegate builds a throwaway locomotive on the station from the
 * caller's data, turns the decoder's automatic-read flag on, switches RailCom off and puts the
 * station into the stop power mode. It then reads the identity CVs one at a time and formats them
 * as text fields. The flag is put back before the task completes, on success and on failure alike,
 * and any exception becomes a null result instead of a faulted task.
 */
#region

using System;
using BrilaTor.Models;
using PriteDor.Interfaces.CommandStation;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.EventArgs;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.CommandStations.SolderaProgrammerBoard;

#endregion

// ReSharper disable once CheckNamespace

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// Wraps the library programmer-board station and reads a decoder's identity over it, without
    /// implementing the rest of the command-station interfaces.
    /// </summary>
    public class SolderaProgrammerBoard : IDecoderDetails
    {
        /// <summary>
        /// The library station that every read goes through. It is passed to each throwaway
        /// Locomotive, has IsUsingRailcom switched off, and has its PowerMode set through
        /// iCommandStation. These changes are made on this shared station object, and
        /// ReadDecoderDetail leaves both as it set them. Set once by the constructor and never
        /// replaced.
        /// </summary>
        public BrilaTor.Models.CommandStations.SolderaProgrammerBoard.SolderaProgrammerBoard CommandStation { get; }

        /// <summary>
        /// Only stores the station. Nothing is read or sent until ReadDecoderDetail is called, and
        /// a null station is not rejected here.
        /// </summary>
        public SolderaProgrammerBoard(
            BrilaTor.Models.CommandStations.SolderaProgrammerBoard.SolderaProgrammerBoard commandStation)
        {
            CommandStation = commandStation;
        }
        

        /// <summary>
        /// Never faults: any exception while reading turns into a null result, so callers must
        /// check for null rather than catch. The cancellation source is not observed.
        /// </summary>
        public Task<IDecoderDetail> ReadDecoderDetail(string data, CancellationTokenSource cancellationTokenSource = null)
        {
            // Completed exactly once by the pool-thread delegate: with the detail on success, or
            // with null in the catch. This lets the method hand back a task at once without being
            // async itself. Because the source is created without options, continuations of the
            // returned task may run synchronously inside SetResult, on that pool thread.
            var response = new TaskCompletionSource<IDecoderDetail>();

            // The reads run on a pool thread because each configuration-variable read blocks until
            // the decoder answers.
            Task.Run(
                delegate
                {
                    // A throwaway locomotive built on the given data is only a vehicle for
                    // reaching the decoder's configuration variables.
                    iCar car = null;
                    // Starts as false and is overwritten only after the car exists. The catch
                    // therefore uses the saved value only when car was built; before that point it
                    // is never read.
                    var originalValue = false;

                    // Everything from building the car to SetResult sits in this one try. An
                    // exception from the constructor, from any read or from parsing the build date
                    // ends in the catch below with a null result.
                    try
                    {
                        // The caller's data string is passed unchanged to the library Locomotive
                        // together with this station. What the string must hold is decided by that
                        // constructor, and a value it throws on ends in the null result.
                        car = new BrilaTor.Models.Cars.Locomotive(CommandStation, data, null);
                        // The decoder's automatic-read flag is saved here and put back on both the
                        // success and failure paths, so the caller's setting survives this call.
                        originalValue = car.Decoder.AutomaticReadConfigurationVariable;
                        // Switched on before the first GetConfigurationVariable call, so every
                        // read below runs with the flag set. It is switched back before either
                        // SetResult call.
                        car.Decoder.AutomaticReadConfigurationVariable = true;
                        // RailCom is switched off and power mode is set to 0 before any read, so every
                        // read below runs with these station settings.
                        CommandStation.IsUsingRailcom = false;
                        ((iCommandStation)CommandStation).PowerMode = (ushort)Models.PowerMode.Stop;

                        // A missing read gives 0 through GetValueOrDefault, so a silent decoder
                        // yields zeros rather than an error. Product bytes 261 to 264 are joined
                        // as two hex digits each, so bytes 1, 23, 0, 4 give "01170004". Serial
                        // bytes are taken from 268 down to 265 as two hex digits each, most
                        // significant first, so 0x12, 0x34, 0x56, 0x78 give "12345678".
                        var decoderDetail = new EsuPlatform2Base.DecoderDetail
                        {
                            ManufacturerId = car.Decoder
                                .GetConfigurationVariable(
                                    0,
                                    0,
                                    8,
                                    eConfigurationVariableType.Cv,
                                    null,
                                    null,
                                    0
                                )
                                .Value.GetValueOrDefault()
                                .ToString(),
                            Model = car.Decoder
                                .GetConfigurationVariable(
                                    0,
                                    0,
                                    7,
                                    eConfigurationVariableType.Cv,
                                    null,
                                    null,
                                    0
                                )
                                .Value.GetValueOrDefault()
                                .ToString(),
                            ManufacturerName = car.Decoder
                                .GetConfigurationVariable(
                                    0,
                                    255,
                                    257,
                                    eConfigurationVariableType.Cv,
                                    null,
                                    null,
                                    0
                                )
                                .Value.GetValueOrDefault()
                                .ToString("X2"),
                            Product = car.Decoder
                                          .GetConfigurationVariable(
                                              0,
                                              255,
                                              261,
                                              eConfigurationVariableType.Cv,
                                              null,
                                              null,
                                              0
                                          )
                                          .Value.GetValueOrDefault()
                                          .ToString("X2") + car.Decoder
                                          .GetConfigurationVariable(
                                              0,
                                              255,
                                              262,
                                              eConfigurationVariableType.Cv,
                                              null,
                                              null,
                                              0
                                          )
                                          .Value.GetValueOrDefault()
                                          .ToString("X2") + car.Decoder
                                          .GetConfigurationVariable(
                                              0,
                                              255,
                                              263,
                                              eConfigurationVariableType.Cv,
                                              null,
                                              null,
                                              0
                                          )
                                          .Value.GetValueOrDefault()
                                          .ToString("X2") + car.Decoder
                                          .GetConfigurationVariable(
                                              0,
                                              255,
                                              264,
                                              eConfigurationVariableType.Cv,
                                              null,
                                              null,
                                              0
                                          )
                                          .Value.GetValueOrDefault()
                                          .ToString("X2"),
                            Serial = car.Decoder
                                         .GetConfigurationVariable(
                                             0,
                                             255,
                                             268,
                                             eConfigurationVariableType.Cv,
                                             null,
                                             null,
                                             0
                                         )
                                         .Value.GetValueOrDefault()
                                         .ToString("X2") + car.Decoder
                                         .GetConfigurationVariable(
                                             0,
                                             255,
                                             267,
                                             eConfigurationVariableType.Cv,
                                             null,
                                             null,
                                             0
                                         )
                                         .Value.GetValueOrDefault()
                                         .ToString("X2") + car.Decoder
                                         .GetConfigurationVariable(
                                             0,
                                             255,
                                             266,
                                             eConfigurationVariableType.Cv,
                                             null,
                                             null,
                                             0
                                         )
                                         .Value.GetValueOrDefault()
                                         .ToString("X2") + car.Decoder
                                         .GetConfigurationVariable(
                                             0,
                                             255,
                                             265,
                                             eConfigurationVariableType.Cv,
                                             null,
                                             null,
                                             0
                                         )
                                         .Value.GetValueOrDefault()
                                         .ToString("X2")
                        };
                        // The four article-number bytes are joined as two decimal digits each and
                        // leading zeros are trimmed: 1, 2, 3, 0 gives "1020300".
                        decoderDetail.SolderaArticleNumber = (car.Decoder
                                                              .GetConfigurationVariable(
                                                                  0,
                                                                  255,
                                                                  315,
                                                                  eConfigurationVariableType.Cv,
                                                                  null,
                                                                  null,
                                                                  0
                                                              )
                                                              .Value.GetValueOrDefault()
                                                              .ToString("D2") + car.Decoder
                                                              .GetConfigurationVariable(
                                                                  0,
                                                                  255,
                                                                  316,
                                                                  eConfigurationVariableType.Cv,
                                                                  null,
                                                                  null,
                                                                  0
                                                              )
                                                              .Value.GetValueOrDefault()
                                                              .ToString("D2") + car.Decoder
                                               .GetConfigurationVariable(
                                                   0,
                                                   255,
                                                   317,
                                                   eConfigurationVariableType.Cv,
                                                   null,
                                                   null,
                                                   0
                                               )
                                               .Value.GetValueOrDefault()
                                               .ToString("D2") + car.Decoder
                                               .GetConfigurationVariable(
                                                   0,
                                                   255,
                                                   318,
                                                   eConfigurationVariableType.Cv,
                                                   null,
                                                   null,
                                                   0
                                               )
                                               .Value.GetValueOrDefault().ToString("D2")).TrimStart(
                            new char[1] { '0' }
                        );
                        // Bytes 319 and 320 form a 16-bit value with 319 as the high byte, so 1
                        // and 2 give 258.
                        var value = car.Decoder.GetConfigurationVariable(
                            0,
                            255,
                            319,
                            eConfigurationVariableType.Cv,
                            null,
                            null,
                            0
                        ).Value.GetValueOrDefault() * 256 + car.Decoder.GetConfigurationVariable(
                            0,
                            255,
                            320,
                            eConfigurationVariableType.Cv,
                            null,
                            null,
                            0
                        ).Value.GetValueOrDefault();
                        // A value of 0 adds no suffix, so only a non-zero value appears in
                        // parentheses after the article number.
                        if (value > 0)
                        {
                            // With article number "1020300" and value 258 this gives "1020300
                            // (258)". When all four article bytes are 0, TrimStart leaves an empty
                            // string. The text is then empty, or with a non-zero value it starts
                            // with a space, as in " (258)".
                            decoderDetail.SolderaArticleNumber += string.Format(" ({0})", value);
                        }

                        // The build date is counted in seconds from 1 January 2000.
                        var dateTime = new DateTime(2000, 1, 1);
                        // The three high bytes of the build-date count are kept as separate hex
                        // strings, and the lowest byte, index 269, is read inline below. The
                        // concatenation order 272, 271, 270, 269 is what makes index 272 the most
                        // significant byte. X2 pads each byte to at least two digits, so 5 becomes
                        // "05" and the digit positions stay aligned.
                        string cv272Hex = car.Decoder.GetConfigurationVariable(
                            0,
                            255,
                            272,
                            eConfigurationVariableType.Cv,
                            null,
                            null,
                            0
                        ).Value.GetValueOrDefault().ToString("X2");
                        // The second-highest byte of the count. For the example count of 3600
                        // seconds it is 00, as is the byte from index 272 above it.
                        string cv271Hex = car.Decoder.GetConfigurationVariable(
                            0,
                            255,
                            271,
                            eConfigurationVariableType.Cv,
                            null,
                            null,
                            0
                        ).Value.GetValueOrDefault().ToString("X2");
                        // The third byte of the count. For 3600 seconds it holds 0E, and the
                        // inline read of index 269 supplies the lowest byte, 10, giving 00000E10.
                        string cv270Hex = car.Decoder.GetConfigurationVariable(
                            0,
                            255,
                            270,
                            eConfigurationVariableType.Cv,
                            null,
                            null,
                            0
                        ).Value.GetValueOrDefault().ToString("X2");
                        // Bytes 272 down to 269, each as two hex digits, make one big-endian
                        // 32-bit count. For example 00 00 0E 10 is 3600 seconds, which is one hour
                        // past the start date. A count of 0x80000000 or more overflows int.Parse
                        // and ends in the null result.
                        dateTime = dateTime.AddSeconds(int.Parse(cv272Hex + cv271Hex + cv270Hex + car.Decoder
                                                                     .GetConfigurationVariable(
                                                                         0,
                                                                         255,
                                                                         269,
                                                                         eConfigurationVariableType
                                                                             .Cv,
                                                                         null,
                                                                         null,
                                                                         0
                                                                     )
                                                                     .Value.GetValueOrDefault()
                            .ToString("X2"), System.Globalization.NumberStyles.HexNumber));
                        // ToLongDateString follows the current culture, so the stored text depends
                        // on the machine's locale.
                        decoderDetail.AssembledDate = dateTime.ToLongDateString();
                        // Restored before SetResult rather than after it. Code that continues from
                        // the returned task, possibly on this same thread, then already sees the
                        // caller's setting.
                        car.Decoder.AutomaticReadConfigurationVariable = originalValue;
                        // Fields this method does not set keep DecoderDetail's defaults.
                        // HasDecoderDetail stays true; DecoderAddress, Firmware and
                        // FirmwareUpdateInformation stay null; IsSound and
                        // IsFirmwareUpdateAvailable stay false. A decoder that never answers
                        // therefore still gives a non-null detail made of zero values.
                        response.SetResult(decoderDetail);
                    }
                    catch (Exception)
                    {
                        // car is still null when the Locomotive constructor itself threw. In that
                        // case there is no decoder flag to put back, and originalValue is not
                        // used.
                        if (car != null)
                            car.Decoder.AutomaticReadConfigurationVariable = originalValue;
                        // Even after a failure the flag is put back before completing, so the task
                        // always finishes and never stays pending.
                        response.SetResult(null);
                    }
                }
            );
            // Returned before any read has run. The caller awaits it and gets either the filled
            // detail or null, with no exception from the reads reaching it.
            return response.Task;
        }
    }
}
