// Stands in for the SOLDERA batch tester on its USB serial line: decoders put into its slots are
// tested by the current they draw (a test takes 500 ms; 1-250 mA passes). Every 100 ms it sends the
// slot states as a frame: 0x01, "STAT", the slot count and one state per slot in hex, 0x04.
using System;
using System.Text;
using System.Threading;

namespace Devices.BatchTester
{
    public sealed class BatchTesterDevice : IDisposable
    {
        public const byte Empty = 0, Testing = 1, Passed = 2, Failed = 3;
        private const int TestTicks = 5;

        private readonly PseudoTerminal line = new PseudoTerminal();
        private readonly Timer timer;
        private readonly int?[] currents;
        private readonly int[] ticks;

        public BatchTesterDevice(int slots)
        {
            currents = new int?[slots];
            ticks = new int[slots];
            timer = new Timer(_ => Tick(), null, 0, 100);
        }

        public string PortName => line.PortName;

        public void Insert(int slot, int currentMilliampere)
        {
            lock (timer)
            {
                currents[slot] = currentMilliampere;
                ticks[slot] = 0;
            }
        }

        public void Remove(int slot)
        {
            lock (timer)
            {
                currents[slot] = null;
            }
        }

        private byte State(int slot)
        {
            if (currents[slot] == null)
            {
                return Empty;
            }
            if (ticks[slot] < TestTicks)
            {
                return Testing;
            }
            return currents[slot] >= 1 && currents[slot] <= 250 ? Passed : Failed;
        }

        private void Tick()
        {
            StringBuilder frame = new StringBuilder("\u0001STAT");
            lock (timer)
            {
                frame.Append(currents.Length.ToString("X2"));
                for (int i = 0; i < currents.Length; i++)
                {
                    ticks[i]++;
                    frame.Append(State(i).ToString("X2"));
                }
            }
            frame.Append('\u0004');
            line.Write(Encoding.ASCII.GetBytes(frame.ToString()));
        }

        public void Dispose()
        {
            timer.Dispose();
            line.Dispose();
        }
    }
}
