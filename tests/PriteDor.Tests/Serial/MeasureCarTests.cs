using BrilaTor.Models.Cars.SolderaMeasureCar;
using Devices.MeasureCar;
using PriteDor.WPF.DependencyImplementation;
using System;
using System.Threading.Tasks;
using Xunit;

namespace PriteDor.Tests.Serial
{
    [Collection("ProgramData")]
    public class MeasureCarTests
    {
        /// <summary>
        /// The WPF head's serial connection (compiled into the tests) carries the stand-in's lines to
        /// SmartMeasureCar; the values are read as CalibrateWithMeasureCarPage reads them.
        /// </summary>
        [Fact]
        public async Task MeasureCarLinesGiveDistanceAndSpeed()
        {
            using (MeasureCarDevice device = new MeasureCarDevice(400))
            {
                TaskCompletionSource<SmartMeasureCar> found = new TaskCompletionSource<SmartMeasureCar>();
                EventHandler<SmartMeasureCarFoundEventArgs> onFound = (sender, e) => found.TrySetResult(e.MeasureCar);
                SmartMeasureCar.SmartMeasureCarFound += onFound;
                SmartMeasureCar car = SmartMeasureCar.GetInstance(new SolderaSmartMeasureCarConnectionSerial(device.PortName));
                Assert.Same(found.Task, await Task.WhenAny(found.Task, Task.Delay(10000)));
                SmartMeasureCar.SmartMeasureCarFound -= onFound;
                Assert.Same(car, found.Task.Result);

                for (int i = 0; i < 100 && car.Distance.GetValueOrDefault() < 40; i++)
                {
                    await Task.Delay(50);
                }
                // 400 mm/s on the model is 125 km/h on the H0 prototype.
                Assert.Equal(125u, (uint)(car.Speed * 3132 / 10000));
                var start = car.Distance.GetValueOrDefault();
                await Task.Delay(1000);
                Assert.True(car.Distance.GetValueOrDefault() > start);
                Assert.InRange(device.Distance - car.Distance.GetValueOrDefault(), 0u, 400u);
                await car.Connection.Disconnect();
            }
        }

        /// <summary>
        /// A car whose line goes away (unplugged) is no longer taken for connected.
        /// </summary>
        [Fact]
        public async Task MeasureCarIsNoLongerConnectedOnceItsLineIsGone()
        {
            SolderaSmartMeasureCarConnectionSerial connection;
            using (MeasureCarDevice device = new MeasureCarDevice(400))
            {
                connection = new SolderaSmartMeasureCarConnectionSerial(device.PortName);
                Assert.True(await connection.Connect());
                Assert.True(connection.IsConnected);
            }
            for (int i = 0; i < 100 && connection.IsConnected; i++)
            {
                await Task.Delay(50);
            }
            Assert.False(connection.IsConnected);
        }
    }
}
