// Stands in for the WPF head's microphone and audio-file dialog (AudioRecording): the audio is a
// WAV file at 22050 Hz, 16-bit, mono whose path is typed on the next line; a file in any other
// format is refused. It hands on what AudioRecording returns: the samples of a recording, and an
// opened file's name with the samples behind a plain WAV header.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrilaTor.Files;
using BrilaTor.Interfaces;
using BrilaTor.Translation;
using Xamarin.Forms;

namespace HeadlessStart
{
    public class ConsoleAudioRecording : IAudioRecording
    {
        public Task<bool> CheckMicrophonePermission() => Task.FromResult(false);

        public Task<bool> CheckAudioFile() => Task.FromResult(true);

        public Task<string[]> GetRecordAudioDevices() => Task.FromResult(new[] { "Console" });

        public async Task<byte[]> RecordAudioData(string device, CancellationTokenSource cancellationTokenSource, uint maxLength)
        {
            return await ReadSamples(await AskPath($"Microphone {device}: the WAV file's path?"));
        }

        public async Task<KeyValuePair<string, byte[]>?> OpenAudioFile(uint maxLength)
        {
            string path = await AskPath(Translation.GetTranslation("title.importAudioFile") + ": the WAV file's path?");
            byte[] samples = await ReadSamples(path);
            if (samples == null)
                return null;
            if (samples.Length > maxLength)
            {
                Device.BeginInvokeOnMainThread(() => Application.Current.MainPage.DisplayAlert(Translation.GetTranslation("dialog.soundToLongTitle"), Translation.GetTranslation("dialog.soundToLongMessage"), Translation.GetTranslation("dialog.ok")));
                return null;
            }
            byte[] header = { 0x52, 0x49, 0x46, 0x46, 0, 0, 0, 0, 0x57, 0x41, 0x56, 0x45, 0x66, 0x6D, 0x74, 0x20, 0x10, 0, 0, 0, 0x01, 0, 0x01, 0, 0x22, 0x56, 0, 0, 0x44, 0xAC, 0, 0, 0x02, 0, 0x10, 0, 0x64, 0x61, 0x74, 0x61, 0, 0, 0, 0 };
            BitConverter.GetBytes(samples.Length + 36).CopyTo(header, 4);
            BitConverter.GetBytes(samples.Length).CopyTo(header, 40);
            return new KeyValuePair<string, byte[]>(Path.GetFileName(path), header.Concat(samples).ToArray());
        }

        static async Task<string> AskPath(string question)
        {
            Console.WriteLine(question);
            return (await Task.Run(() => Console.ReadLine()))?.Trim();
        }

        /// <summary>
        /// The samples of a WAV file at 22050 Hz, 16-bit, mono (PCM); null for anything else.
        /// </summary>
        static async Task<byte[]> ReadSamples(string path)
        {
            RiffWaveAudio wave = File.Exists(path) ? await RiffWaveAudio.CreateFromFile(path) : null;
            byte[] format = wave?.Chunks.FirstOrDefault(chunk => chunk.Header == "fmt ")?.Data;
            byte[] samples = wave?.Chunks.FirstOrDefault(chunk => chunk.Header == "data")?.Data;
            if (format == null || format.Length < 16 || samples == null || BitConverter.ToUInt16(format, 0) != 1 || BitConverter.ToUInt16(format, 2) != 1
                || BitConverter.ToUInt32(format, 4) != 22050 || BitConverter.ToUInt16(format, 14) != 16)
            {
                Console.WriteLine($"[refused: {path} is no WAV file at 22050 Hz, 16-bit, mono]");
                return null;
            }
            return samples;
        }
    }
}
