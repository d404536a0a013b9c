// Stands in for the SOLDERA SmartMeasureCar on its USB serial line: a car pushed along the track at
// Speed (mm/s), or at the speed SpeedSource feeds it, such as the loco's on the SmartProgrammer
// stand-in. Every period (100 ms) it adds the way run and sends "D=<distance mm>;S=<speed mm/s>" and a CR.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;

namespace Devices.MeasureCar
{
    public sealed class MeasureCarDevice : IDisposable
    {
        private readonly PseudoTerminal line = new PseudoTerminal();
        private readonly Timer timer;
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private double distance;
        private double lastSeconds;

        public MeasureCarDevice(uint speed, int period = 100)
        {
            Speed = speed;
            timer = new Timer(_ => Measure(), null, 0, period);
        }

        public string PortName => line.PortName;

        public uint Speed { get; set; }

        public Func<uint> SpeedSource { get; set; }

        public uint Distance
        {
            get
            {
                lock (timer)
                {
                    return (uint)distance;
                }
            }
        }

        private void Measure()
        {
            string text;
            lock (timer)
            {
                double seconds = clock.Elapsed.TotalSeconds;
                uint speed = SpeedSource?.Invoke() ?? Speed;
                distance += speed * (seconds - lastSeconds);
                lastSeconds = seconds;
                text = string.Format(CultureInfo.InvariantCulture, "D={0};S={1}\r", (uint)distance, speed);
            }
            line.Write(Encoding.ASCII.GetBytes(text));
        }

        public void Dispose()
        {
            timer.Dispose();
            line.Dispose();
        }
    }
}
