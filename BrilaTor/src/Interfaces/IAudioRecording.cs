/*
 * Platform contract for microphone permission, listing recording devices, recording from one
 * device and opening an audio file as name and bytes, both bounded by maxLength.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BrilaTor.Interfaces
{
    public interface IAudioRecording
    {
        Task<bool> CheckMicrophonePermission();

        Task<bool> CheckAudioFile();

        Task<string[]> GetRecordAudioDevices();

        Task<byte[]> RecordAudioData(string device, CancellationTokenSource cancellationTokenSource, uint maxLength);

        Task<KeyValuePair<string, byte[]>?> OpenAudioFile(uint maxLength);
    }
}
