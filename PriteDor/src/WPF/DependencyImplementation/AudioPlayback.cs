/*
 * Plays a byte array as raw PCM through NAudio's WaveOutEvent, wrapped in a stream of fixed
 * format. The returned task completes when playback ends or the token is cancelled.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NAudio.Wave;
using PriteDor.Interfaces.Common;

namespace PriteDor.WPF.DependencyImplementation
{
    /// <summary>
    /// Plays a sound file's samples (22050 Hz, 16-bit, mono) on the default output device.
    /// </summary>
    public class AudioPlayback : IAudioPlayback
    {
        public async Task Play(string name, byte[] samples, CancellationToken cancellationToken)
        {
            using (var output = new WaveOutEvent())
            using (var stream = new RawSourceWaveStream(new MemoryStream(samples), new WaveFormat(22050, 16, 1)))
            {
                output.Init(stream);
                output.Play();
                // Polled every 50 ms; on cancel the loop ends and disposing output stops the
                // sound, without throwing.
                while (output.PlaybackState == PlaybackState.Playing && !cancellationToken.IsCancellationRequested)
                    await Task.Delay(50);
            }
        }
    }
}
