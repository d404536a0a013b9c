// Stands in for the platform's sound output: writes what would be played.
using System;
using System.Threading;
using System.Threading.Tasks;
using PriteDor.Interfaces.Common;

namespace HeadlessStart
{
    public class ConsoleAudioPlayback : IAudioPlayback
    {
        public Task Play(string name, byte[] samples, CancellationToken cancellationToken)
        {
            int length = samples?.Length ?? 0;
            Console.WriteLine($"[playing '{name}': {length / 2} samples, {length / 44100.0:0.00} s at 22050 Hz, 16-bit, mono]");
            return Task.CompletedTask;
        }
    }
}
