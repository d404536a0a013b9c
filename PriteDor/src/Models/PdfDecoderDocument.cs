/*
 * Describes a decoder's settings as plain data: name, address, locomotive type, the physical
 * connectors, the sound slots and the function mapping. The nested classes hold the per-connector,
 * per-sound-slot and per-function details, and the outer lists collect them. The document is
 * handed to a view, which reads it through IPdfDocumentView.
 */
using System.Collections.Generic;
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using Xamarin.Forms;

namespace PriteDor.Models
{
    public class PdfDecoderDocument
    {
        public class PdfDocumentConnector
        {
            public eConnectorPhysical Name { get; set; } = eConnectorPhysical.None;

            public string Description { get; set; } = string.Empty;

            /// <summary>
            /// Backs all four kind flags below. A new connector has 0 here, so it reads as a light
            /// until another flag is assigned.
            /// </summary>
            private byte type;

            /// <summary>
            /// The four flags share one byte, so at most one of them reads true. Assigning to a
            /// flag stores that flag's kind whatever value is assigned, so assigning false does not
            /// clear it.
            /// </summary>
            public bool IsLight
            {
                get
                {
                    return (type == 0);
                }
                set
                {
                    type = 0;
                }
            }

            public bool IsSmoke
            {
                get
                {
                    return (type == 1);
                }
                set
                {
                    type = 1;
                }
            }

            public bool IsCoupling
            {
                get
                {
                    return (type == 2);
                }
                set
                {
                    type = 2;
                }
            }

            public bool IsServo
            {
                get
                {
                    return (type == 3);
                }
                set
                {
                    type = 3;
                }
            }
        }

        public class PdfDocumentSoundslot
        {
            /// <summary>
            /// Starts at 255 and Volume at 128 until the loader sets them.
            /// </summary>
            public byte Number { get; set; } = 255;

            public string Name { get; set; } = string.Empty;

            public byte Volume { get; set; } = 128;
        }

        public class PdfDocumentFunctions
        {
            public string Name { get; set; } = string.Empty;

            public List<byte> KeysOn { get; } = new List<byte> { };

            public List<byte> KeysOff { get; } = new List<byte> { };

            /// <summary>
            /// Null is shown as "-" by the view, the same as for IsDirection below.
            /// </summary>
            public bool? IsDriving { get; set; } = null;

            public eDirections? IsDirection { get; set; } = null;

            public List<eConnectorPhysical> Connectors { get; } = new List<eConnectorPhysical> { };

            public List<eConnectorLogical> Logics { get; } = new List<eConnectorLogical> { };

            public List<byte> Sounds { get; } = new List<byte> { };
        }

        /// <summary>
        /// Lets a caller get the renderable content of a document view without knowing its concrete
        /// type.
        /// </summary>
        public interface IPdfDocumentView
        {
            View DocumentContent { get; }
        }

        public eEsuLocoType LocomotiveType { get; set; }

        public bool IsComplexFunctionMapping = false;

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// A new document starts with address 3.
        /// </summary>
        public ushort Address { get; set; } = 3;

        public List<PdfDocumentConnector> Connectors { get; } = new List<PdfDocumentConnector> { };

        public List<PdfDocumentFunctions> Functions { get; } = new List<PdfDocumentFunctions> { };

        public List<PdfDocumentSoundslot> Soundslots { get; } = new List<PdfDocumentSoundslot> { };
    }
}
