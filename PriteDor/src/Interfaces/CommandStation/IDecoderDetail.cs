using BrilaTor.Enums;
using BrilaTor.Interfaces;
using BrilaTor.Models.DataStore;
using System.Threading.Tasks;

namespace PriteDor.Interfaces.CommandStation
{
    /// <summary>
    /// Interface of basic decoder data without Cv and Function mapping
    /// </summary>
    public interface IDecoderDetail
    {
        #region Properties

        /// <summary>
        /// The identity values below are plain strings with no separate missing marker, so this
        /// flag is the only availability signal the contract offers.
        /// </summary>
        bool HasDecoderDetail { get; }

        string DecoderAddress { get; }

        string ManufacturerId { get; }

        string ManufacturerName { get; }

        string Model { get; }

        string Product { get; }

        string Serial { get; }

        /// <summary>
        /// Held as text like the other identity fields, so no date format or parseability is
        /// promised here.
        /// </summary>
        string AssembledDate { get; }

        string Firmware { get; }

        string SolderaArticleNumber { get; }

        bool IsFirmwareUpdateAvailable { get; }

        string FirmwareUpdateInformation { get; }

        bool IsSound { get; }

        DecoderModel DatabaseEntry { get; }

        eConnectorPlug ConnectorPlug { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Install decoder firmware update if available. 
        /// There can be both fatal errors and non-fatal errors. Only fatal update errors will stop the update.
        /// </summary>
        /// <returns>True if the update was successful, False if update was not possible or error occured</returns>
        Task<bool> InstallFirmwareUpdate(IProgressState progressStateInfo, byte[] data = null);

        #endregion
    }
}
