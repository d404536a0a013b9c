/*
 * Event data for one decoded batch tester frame: its name and the bytes parsed from its hex pairs,
 * empty when it carries none.
 */
namespace BrilaTor.Models.CommandStations.SolderaBatchTester
{
    public class SolderaBatchTesterFrameReceivedEventArgs : System.EventArgs
    {
        public SolderaBatchTesterFrameReceivedEventArgs(string command, byte[] data)
        {
            Command = command;
            Data = data;
        }

        /// <summary>
        /// The four characters naming the frame.
        /// </summary>
        public string Command { get; private set; }

        public byte[] Data { get; private set; }
    }
}
