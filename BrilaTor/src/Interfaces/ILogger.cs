/*
 * Contract for writing one log message, optionally timestamped.
 */
namespace BrilaTor.Interfaces
{
    public interface ILogger
    {
        void Log(string message, bool hasTimestamp = false);
    }
}
