using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BrilaTor.Enums;

namespace PriteDor.Models.Implementions
{
    public partial class ZendalixIntelliDrive
    {
        /// <summary>
        /// An output of the IntelliDrive family: the lights are light outputs or off, AUX1 and up
        /// also logic, coupling or steam outputs; the SUSI pins are SUSI, logic or servo outputs.
        /// Type, effects, dimming and blink generator are kept in the decoder's CV table, five CVs
        /// an output from CV419 on page 8.
        /// </summary>
        public class ZendalixIntelliDriveConnector : BaseDecoderConnector
        {
            private static readonly eConnectorPhysical[] Outputs = { eConnectorPhysical.AUX0_FRONT, eConnectorPhysical.AUX0_REAR, eConnectorPhysical.AUX1, eConnectorPhysical.AUX2, eConnectorPhysical.AUX3, eConnectorPhysical.AUX4, eConnectorPhysical.AUX5, eConnectorPhysical.AUX6, eConnectorPhysical.AUX7, eConnectorPhysical.SUSICLK, eConnectorPhysical.SUSIDATA };
            private static readonly string[] Types = { "Light", "Off", "Logic", "Susi", "Coupling", "Motor", "Servo", "Steam" };
            private static readonly string[] Values = { "Type", nameof(LightEffect), nameof(TurnOnEffect), nameof(Dim1), nameof(ExtendedBlinkGeneratorIndex) };
            private readonly ZendalixIntelliDrive decoder;

            public ZendalixIntelliDriveConnector(ZendalixIntelliDrive decoder, eConnectorName name) : base(decoder, name)
            {
                this.decoder = decoder;
            }

            /// <summary>
            /// The CV table's entries of the outputs: a SUSI pin starts as SUSI output, a light at full brightness.
            /// </summary>
            internal static IEnumerable<DecoderSetting> Settings => Outputs.SelectMany((output, slot) => Values.Select((value, i) => new DecoderSetting(output + value, (ushort)(419 + slot * Values.Length + i), defaultValue: (byte)(value == nameof(Dim1) ? 255 : i == 0 && IsSusiPin(output) ? 3 : 0), page: 8)));

            public static bool IsOutput(eConnectorName name) => Outputs.Any(output => output == name);

            private static bool IsSusiPin(eConnectorName name) => name == eConnectorPhysical.SUSICLK || name == eConnectorPhysical.SUSIDATA;

            private bool IsAux => !IsSusiPin(Name) && Name != eConnectorPhysical.AUX0_FRONT && Name != eConnectorPhysical.AUX0_REAR;

            public override bool HasConnectorTypeOff => !IsSusiPin(Name);
            public override bool HasConnectorTypeLight => !IsSusiPin(Name);
            public override bool HasConnectorTypeLogic => IsSusiPin(Name) || IsAux;
            public override bool HasConnectorTypeSusi => IsSusiPin(Name);
            public override bool HasConnectorTypeServo => IsSusiPin(Name);
            public override bool HasConnectorTypeCoupling => IsAux;
            public override bool HasConnectorTypeSteam => IsAux;

            public override bool IsConnectorTypeOff { get => IsType(); set => SetType(value); }
            public override bool IsConnectorTypeLogic { get => IsType(); set => SetType(value); }
            public override bool IsConnectorTypeSusi { get => IsType(); set => SetType(value); }
            public override bool IsConnectorTypeCoupling { get => IsType(); set => SetType(value); }
            public override bool IsConnectorTypeLight { get => IsType(); set => SetType(value); }
            public override bool IsConnectorTypeMotor { get => IsType(); set => SetType(value); }
            public override bool IsConnectorTypeServo { get => IsType(); set => SetType(value); }
            public override bool IsConnectorTypeSteam { get => IsType(); set => SetType(value); }

            public override bool HasLightEffect => HasConnectorTypeLight;
            public override eConnectorEffect LightEffect { get => (eConnectorEffect)Get(); set => Set((byte)value); }
            public override bool HasTurnOnEffect => HasConnectorTypeLight;
            public override byte TurnOnEffect { get => Get(); set => Set(value); }
            public override bool HasDim1 => HasConnectorTypeLight;
            public override byte Dim1 { get => Get(); set => Set(value); }
            public override byte ExtendedBlinkGeneratorIndex { get => Get(); set => Set(value); }

            private bool IsType([CallerMemberName] string property = null)
            {
                return Get("Type") == TypeOf(property);
            }

            /// <summary>
            /// An output is of one type: choosing one replaces the type it had, clearing one changes nothing.
            /// </summary>
            private void SetType(bool value, [CallerMemberName] string property = null)
            {
                if (value)
                    decoder.Set((byte)TypeOf(property), Name + "Type");
                foreach (var type in Types)
                    OnPropertyChanged("IsConnectorType" + type);
            }

            /// <summary>
            /// The type's number in the CV, from its IsConnectorType... property.
            /// </summary>
            private static int TypeOf(string property)
            {
                return Array.IndexOf(Types, property.Substring("IsConnectorType".Length));
            }

            private byte Get([CallerMemberName] string value = null)
            {
                return decoder.Get<byte>(Name + value);
            }

            private void Set(byte newValue, [CallerMemberName] string value = null)
            {
                decoder.Set(newValue, Name + value);
                OnPropertyChanged(value);
            }
        }
    }
}
