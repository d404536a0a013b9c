/*
 * Records from a capture device or imports an audio file, and returns its samples converted to
 * 22050 Hz, 16-bit, mono PCM. RecordAudioData captures into one temp WAV file until the caller's
 * token is cancelled, resamples it into a second temp file, reads that back with RiffWaveAudio,
 * and returns only the "data" chunk bytes. OpenAudioFile decodes an .mp3 to a PCM temp file first,
 * or takes a .wav as it is. It then passes the file to GetWav22050_16_1Data, which returns a
 * complete WAV byte array with a rebuilt 44-byte header. The recorded result therefore has no
 * header, while the imported one does.
 */
using Microsoft.Win32;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using BrilaTor.Files;
using BrilaTor.Interfaces;
using BrilaTor.Translation;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Windows;
using System.Linq;

namespace PriteDor.WPF.DependencyImplementation
{
    public class AudioRecording : IAudioRecording
    {
        public async Task<bool> CheckMicrophonePermission()
        {
            
            return false;
        }

        public async Task<bool> CheckAudioFile()
        {
            
            return true;
        }

        public Task<string[]> GetRecordAudioDevices()
        {
            TaskCompletionSource<string[]> response = new TaskCompletionSource<string[]>();
            Task.Run(() =>
            {
                List<string> waveInDevices = new List<string>();
                MMDeviceEnumerator deviceEnumerator = new MMDeviceEnumerator();
                var endpoints = deviceEnumerator.EnumerateAudioEndPoints(DataFlow.Capture, DeviceState.Active);
                // Names are collected in enumerator order, and RecordAudioData matches its device
                // argument against exactly these strings.
                for (int device = 0; device < endpoints.Count; device++)
                {
                    waveInDevices.Add(endpoints[device].FriendlyName);
                }
                response.SetResult(waveInDevices.ToArray());
            });
            return response.Task;
        }

        /// <summary>
        /// The WaitAny below blocks and runs before the first await, so the caller's thread stays
        /// blocked for the whole recording until the token is cancelled.
        /// </summary>
        public async Task<byte[]> RecordAudioData(string device, CancellationTokenSource cancellationTokenSource, uint maxLength)
        {
            MMDevice selectedDevice = null;
            MMDeviceEnumerator deviceEnumerator = new MMDeviceEnumerator();
            var endpoints = deviceEnumerator.EnumerateAudioEndPoints(DataFlow.Capture, DeviceState.Active);
            for (int device_ = 0; device_ < endpoints.Count; device_++)
            {
                // The match is an exact, case-sensitive comparison of friendly names, and the
                // first matching endpoint is used.
                if (endpoints[device_].FriendlyName.Equals(device))
                {
                    selectedDevice = endpoints[device_];
                    break;
                }
            }
            // GetTempFileName creates both files empty: the first receives the raw capture and the
            // second the converted output.
            string tmp_file1 = Path.GetTempFileName();
            string tmp_file2 = Path.GetTempFileName();
            WasapiCapture capture = new WasapiCapture(selectedDevice);
            // The intermediate file takes the device's capture format (in shared mode its mix
            // format, often 32-bit float); the captured bytes are written into it unchanged.
            using (WaveFileWriter waveWriter = new WaveFileWriter(tmp_file1, capture.WaveFormat))
            {
                // The handler runs for each captured buffer, appending it to the first temp file
                // and checking the length limit after every write.
                capture.DataAvailable += (object sender, WaveInEventArgs e) =>
                {
                    if (waveWriter != null)
                    {
                        waveWriter.Write(e.Buffer, 0, e.BytesRecorded);
                        waveWriter.Flush();
                        // maxLength counts bytes of 48 kHz stereo 16-bit audio, 192000 a second,
                        // whatever the device's format, so reaching the limit cancels the caller's
                        // token and ends the wait below.
                        if (waveWriter.TotalTime.TotalSeconds * 192000 >= maxLength)
                        {
                            // For example, maxLength 960000 cancels once 5 seconds have been
                            // written, because 5 × 192000 = 960000.
                            cancellationTokenSource.Cancel();
                        }
                    }
                };
                // If StartRecording throws, the error is swallowed and the wait below still runs,
                // so the method returns only after the caller cancels.
                try
                {
                    capture.StartRecording();
                }
                catch (Exception){}
                // The wait watches only the token, so it ends whether the caller or the
                // DataAvailable handler cancels it.
                WaitHandle.WaitAny(new WaitHandle[] { cancellationTokenSource.Token.WaitHandle });
                // Recording is stopped before the using block disposes the writer, so the WAV file
                // is closed after the last buffer has been written.
                capture.StopRecording();
            }
            // hasData stays false if reading or resampling throws, for example on a capture file
            // with no usable audio, and the method then returns null.
            bool hasData = false;
            try
            {
                using (WaveFileReader reader = new WaveFileReader(tmp_file1))
                {
                    // The resampler also takes float input, which the ACM conversion does not.
                    using (MediaFoundationResampler conversionStream = new MediaFoundationResampler(reader, new WaveFormat(22050, 16, 1)))
                    {
                        WaveFileWriter.CreateWaveFile(tmp_file2, conversionStream);
                        hasData = true;
                    }
                }
            }
            catch (Exception){}
            if (!hasData)
            {
                return null;
            }
            // The converted file is parsed into RIFF chunks, and only the bytes of the first chunk
            // named exactly "data" are returned.
            RiffWaveAudio responseData = await RiffWaveAudio.CreateFromFile(tmp_file2);
            File.Delete(tmp_file1);
            File.Delete(tmp_file2);
            if (responseData != null)
            {
                for (int i = 0; i < responseData.Chunks.Length; i++)
                {
                    if (responseData.Chunks[i].Header.Equals("data"))
                    {
                        return responseData.Chunks[i].Data;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the chosen file's name without its directory, paired with complete WAV bytes. It
        /// returns null when the dialog is cancelled, the extension is neither .mp3 nor .wav,
        /// conversion throws, or the sound is too long.
        /// </summary>
        public async Task<KeyValuePair<string, byte[]>?> OpenAudioFile(uint maxLength)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = Translation.GetTranslation("filter.importAudioFile");
                openFileDialog.Title = Translation.GetTranslation("title.importAudioFile");
                if (openFileDialog.ShowDialog() == true)
                {
                    // The extension check is lower-cased, so ".MP3" is also accepted.
                    if (openFileDialog.FileName.ToLower().EndsWith(".mp3"))
                    {
                        string tmp_file1 = Path.GetTempFileName();
                        try
                        {
                            using (Mp3FileReader mp3reader = new Mp3FileReader(openFileDialog.FileName))
                            {
                                // The MP3 is decoded into a PCM temp WAV because
                                // GetWav22050_16_1Data reads its input only through
                                // WaveFileReader.
                                using (WaveStream wavStream = WaveFormatConversionStream.CreatePcmStream(mp3reader))
                                {
                                    WaveFileWriter.CreateWaveFile(tmp_file1, wavStream);
                                }
                            }
                            byte[] wavData = await GetWav22050_16_1Data(tmp_file1, maxLength);
                            if (wavData != null)
                            {
                                return new KeyValuePair<string, byte[]>(Path.GetFileName(openFileDialog.FileName), wavData);
                            }
                        }
                        catch (Exception){}
                        finally
                        {
                            // The finally block deletes the temp file even when the return inside
                            // the try has already been chosen.
                            if (File.Exists(tmp_file1))
                            {
                                File.Delete(tmp_file1);
                            }
                        }
                    }
                    else if (openFileDialog.FileName.ToLower().EndsWith(".wav"))
                    {
                        byte[] wavData = await GetWav22050_16_1Data(openFileDialog.FileName, maxLength);
                        if (wavData != null)
                        {
                            return new KeyValuePair<string, byte[]>(Path.GetFileName(openFileDialog.FileName), wavData);
                        }
                    }
                }
            }
            catch (Exception){}
            return null;
        }

        /// <summary>
        /// Converts the source WAV with WaveFormatConversionStream into a temp file, re-parses it
        /// with RiffWaveAudio, and wraps its data chunk in a freshly built header. It returns null
        /// if conversion throws, no data chunk is found, or the samples exceed maxLength.
        /// </summary>
        private async Task<byte[]> GetWav22050_16_1Data(string sourceFileName, uint maxLength)
        {
            string tmp_file1 = Path.GetTempFileName();
            RiffWaveAudio wav_file = null;
            bool hasData = false;
            try
            {
                using (WaveFileReader reader = new WaveFileReader(sourceFileName))
                {
                    using (WaveFormatConversionStream conversionStream = new WaveFormatConversionStream(new WaveFormat(22050, 16, 1), reader))
                    {
                        WaveFileWriter.CreateWaveFile(tmp_file1, conversionStream);
                        hasData = true;
                    }
                }
                wav_file = await RiffWaveAudio.CreateFromFile(tmp_file1);
            }
            catch (Exception){}
            finally
            {
                if (File.Exists(tmp_file1))
                {
                    File.Delete(tmp_file1);
                }
            }
            if (hasData)
            {
                if (wav_file != null)
                {
                    for (int i = 0; i < wav_file.Chunks.Length; i++)
                    {
                        // Unlike RecordAudioData, this comparison ignores case.
                        if (wav_file.Chunks[i].Header.ToUpper().Equals("DATA"))
                        {
                            // maxLength limits only the sample bytes, not the 44-byte header; an
                            // oversized sound shows an alert and the method falls through to
                            // return null.
                            if (wav_file.Chunks[i].Data.Length > maxLength)
                            {
                                // The alert is only queued to the main thread; the method does not
                                // wait for it and goes on to return null.
                                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                                {
                                    Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Translation.GetTranslation("dialog.soundToLongTitle"), Translation.GetTranslation("dialog.soundToLongMessage"), Translation.GetTranslation("dialog.ok"));
                                });
                            }
                            else
                            {
                                // size is length + 36, and the result holds size + 8 = length + 44
                                // bytes. For example, 44100 sample bytes give size 44136 and a
                                // 44144-byte array.
                                int length = wav_file.Chunks[i].Data.Length;
                                int size = length + 36;
                                // size and length are written into the header low byte first,
                                // using successive 8-bit shifts.
                                byte[] header = new byte[]
                                    {
                                        0x52, 0x49, 0x46, 0x46, (byte)size, (byte)(size >> 8), (byte)(size >> 16), (byte)(size >> 24),
                                        0x57, 0x41, 0x56, 0x45, 0x66, 0x6D, 0x74, 0x20, 0x10, 0x00, 0x00, 0x00, 0x01, 0x00, 0x01, 0x00, 0x22, 0x56, 0x00, 0x00,
                                        0x44, 0xAC, 0x00, 0x00, 0x02, 0x00, 0x10, 0x00, 0x64, 0x61, 0x74, 0x61, (byte)length, (byte)(length >> 8), (byte)(length >> 16), (byte)(length >> 24)
                                    };
                                byte[] combined = new byte[size + 8];
                                // The header fills offsets 0–43, and the samples are copied in
                                // starting at offset 44.
                                Buffer.BlockCopy(header, 0, combined, 0, 44);
                                Buffer.BlockCopy(wav_file.Chunks[i].Data, 0, combined, 44, length);
                                return combined;
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
