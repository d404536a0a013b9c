using System;
using System.Threading.Tasks;

namespace BrilaTor.Models.Cars.SolderaMeasureCar
{
    /// <summary>
    /// A link to one measure car. It raises MeasureCarConnectionReceiveData once for each line the car sends.
    /// </summary>
    public interface IMeasureCarConnection
    {
        string Identifier { get; }
        string Name { get; }
        bool IsConnected { get; }
        eMeasureCarConnectionType ConnectionType { get; }

        Task<bool> Connect();
        Task<bool> Disconnect();
        Task<bool> SendCommand(byte[] data);

        event EventHandler<MeasureCarConnectionReceiveDataEventArgs> MeasureCarConnectionReceiveData;
    }
}
