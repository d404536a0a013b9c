using System.Threading;
using System.Threading.Tasks;

namespace PriteDor.Interfaces.Common
{
    /// <summary>
    /// The platform's sound output: plays a sound file's samples, 22050 Hz, 16-bit, mono, as
    /// IAudioRecording gives them.
    /// </summary>
    public interface IAudioPlayback
    {
        Task Play(string name, byte[] samples, CancellationToken cancellationToken);
    }
}
