using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BrilaTor.Models.Cars.SolderaMeasureCar
{
    /// <summary>
    /// The SOLDERA SmartMeasureCar: a car that measures the way it has run on the track. It sends one
    /// line per measurement, "D=&lt;distance in mm&gt;;S=&lt;speed in mm/s&gt;", ended by a carriage return.
    /// There is one instance per connection.
    /// </summary>
    public class SmartMeasureCar
    {
        public const string SolderaSmartMeasureCarVendorId = "1A86";
        public const string SolderaSmartMeasureCarDeviceId = "7523";

        private static readonly Dictionary<string, SmartMeasureCar> instances = new Dictionary<string, SmartMeasureCar>();

        public static event EventHandler<SmartMeasureCarFoundEventArgs> SmartMeasureCarFound;

        /// <summary>
        /// Starts the platform's search (the IMeasureCarConnectionHandler registered with the DependencyService).
        /// </summary>
        public static void Discover()
        {
            DependencyService.Get<IMeasureCarConnectionHandler>()?.Discover();
        }

        public static void DiscoverStop()
        {
            DependencyService.Get<IMeasureCarConnectionHandler>()?.Stop();
        }

        /// <summary>
        /// The cars found so far that are connected; a car found again is not announced again.
        /// </summary>
        public static SmartMeasureCar[] Instances
        {
            get
            {
                lock (instances)
                {
                    return instances.Values.Where(measureCar => measureCar.Connection.IsConnected).ToArray();
                }
            }
        }

        /// <summary>
        /// Returns the car on this connection. A new one, or one whose connection was closed, is
        /// connected and, once connected, announced through SmartMeasureCarFound.
        /// </summary>
        public static SmartMeasureCar GetInstance(IMeasureCarConnection connection)
        {
            SmartMeasureCar measureCar;
            lock (instances)
            {
                if (instances.TryGetValue(connection.Identifier, out measureCar) && measureCar.Connection.IsConnected)
                {
                    return measureCar;
                }
                measureCar = new SmartMeasureCar(connection);
                instances[connection.Identifier] = measureCar;
            }

            Task.Run(async () =>
            {
                if (await connection.Connect())
                {
                    SmartMeasureCarFound?.Invoke(null, new SmartMeasureCarFoundEventArgs(measureCar));
                }
                else
                {
                    lock (instances)
                    {
                        instances.Remove(connection.Identifier);
                    }
                }
            });
            return measureCar;
        }

        private SmartMeasureCar(IMeasureCarConnection connection)
        {
            Connection = connection;
            Connection.MeasureCarConnectionReceiveData += Connection_MeasureCarConnectionReceiveData;
        }

        public IMeasureCarConnection Connection { get; private set; }

        /// <summary>
        /// Way run since the car was switched on, in mm; null until the first measurement.
        /// </summary>
        public uint? Distance { get; private set; }

        /// <summary>
        /// Current speed in mm/s.
        /// </summary>
        public uint Speed { get; private set; }

        private void Connection_MeasureCarConnectionReceiveData(object sender, MeasureCarConnectionReceiveDataEventArgs e)
        {
            if (e.Data == null)
            {
                return;
            }
            foreach (string field in Encoding.ASCII.GetString(e.Data).Trim().Split(';'))
            {
                string[] pair = field.Split('=');
                uint value;
                if (pair.Length != 2 || !uint.TryParse(pair[1], NumberStyles.None, CultureInfo.InvariantCulture, out value))
                {
                    continue;
                }
                switch (pair[0])
                {
                    case "D":
                        Distance = value;
                        break;
                    case "S":
                        Speed = value;
                        break;
                }
            }
        }
    }
}
