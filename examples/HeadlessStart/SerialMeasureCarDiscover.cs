// Stands in for the desktop's USB search for the measure car: it opens the serial port that the
// setting "MeasureCarSerialPort" names, through the WPF head's serial connection.
using BrilaTor.Models.Cars.SolderaMeasureCar;
using PriteDor.WPF.DependencyImplementation;

namespace HeadlessStart
{
    public class SerialMeasureCarDiscover : IMeasureCarConnectionHandler
    {
        public void Discover()
        {
            string portName = BrilaTor.Models.App.GetSetting("MeasureCarSerialPort", string.Empty);
            if (!string.IsNullOrEmpty(portName))
                SmartMeasureCar.GetInstance(new SolderaSmartMeasureCarConnectionSerial(portName));
        }

        public void Stop()
        {
        }
    }
}
