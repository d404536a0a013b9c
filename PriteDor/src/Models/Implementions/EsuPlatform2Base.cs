using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Interfaces;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.DataStore;
using PriteDor.Interfaces.CommandStation;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// Base of the stations built on the ESU platform 2 (ECoS 2, SmartBox).
    /// </summary>
    public abstract class EsuPlatform2Base : BaseCommandStation
    {
        protected EsuPlatform2Base(iCommandStation commandStation)
            : base(commandStation)
        {
        }

        /// <summary>
        /// A decoder's identity as read by a station.
        /// </summary>
        public class DecoderDetail : IDecoderDetail
        {
            public bool HasDecoderDetail { get; set; } = true;

            public string DecoderAddress { get; set; }

            public string ManufacturerId { get; set; }

            public string ManufacturerName { get; set; }

            public string Model { get; set; }

            public string Product { get; set; }

            public string Serial { get; set; }

            public string AssembledDate { get; set; }

            public string Firmware { get; set; }

            public string SolderaArticleNumber { get; set; }

            public bool IsFirmwareUpdateAvailable { get; set; }

            public string FirmwareUpdateInformation { get; set; }

            public bool IsSound { get; set; }

            public DecoderModel DatabaseEntry { get; set; }

            public eConnectorPlug ConnectorPlug { get; set; }

            /// <summary>
            /// Read values alone cannot update a decoder: no update is installed.
            /// </summary>
            public virtual Task<bool> InstallFirmwareUpdate(IProgressState progressStateInfo, byte[] data = null)
            {
                return Task.FromResult(false);
            }
        }
    }
}
