/*
 * Adapts a BrilaTor SolderaSmartDecoder4_1 decoder model onto ZendalixIntelliDrive: it keeps the
 * typed decoder, turns its locomotive speed changes into a SimulationSpeedCurrent change
 * notification, and names the PDF info document after the RailCom locomotive name.
 */
#region

using System;
using System.Runtime.CompilerServices;
using System.Text;
using BrilaTor.Helpers;
using BrilaTor.Models;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Decoders.DecoderModels;

#endregion

// ReSharper disable once CheckNamespace
namespace PriteDor.Models.Implementions
{
    public class SolderaSmartDecoder4_1 : ZendalixIntelliDrive
    {
        /// <summary>
        /// 'new' hides the inherited Decoder, so code holding a ZendalixIntelliDrive reference
        /// reads the base member instead.
        /// </summary>
        public new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1 Decoder { get; private set; }

        public SolderaSmartDecoder4_1(BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1 decoder)
            : base(decoder)
        {
            Decoder = decoder;
            // Each speed change on the decoder raises a SimulationSpeedCurrent notification so
            // bound views re-read that value.
            Decoder.LocomotiveSpeedChanged += delegate { OnPropertyChanged("SimulationSpeedCurrent"); };
        }

        internal override DecoderInformationDocument PreparePdfDocument()
        {
            DecoderInformationDocument decoderInformationDocument = base.PreparePdfDocument();
            // Overwrites any name the base preparation left with the RailCom-reported locomotive
            // name.
            decoderInformationDocument.Name = RailComLocomotiveName;
            return decoderInformationDocument;
        }

        /// <summary>
        /// Parses the first two characters as hex, e.g. "A1" gives "161"; a shorter or non-hex
        /// string throws.
        /// </summary>
        public override string ManufacturerId => Convert.ToInt32(Decoder.Model.Manufacturer.Substring(0, 2), 16).ToString();

        public override string ManufacturerName => "SOLDERA Spielwaren GmbH, Germany";
    }
}
