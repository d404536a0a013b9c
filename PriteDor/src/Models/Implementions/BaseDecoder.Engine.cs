/*
 * Maps each engine and DCC setting of a motor decoder to a CV entry in a static table. The
 * properties are one-line Get/Set calls, and each property name must match a table entry.
 * GetDefault reads the same table to turn a stored default byte into the type of the property
 * asking for it. The long address is the one setting that spans two CVs: it is kept as a ushort
 * with CV17 in the high byte and CV18 in the low byte, and converted through the library's
 * iDecoder on every read and write. The partial classes at the end attach the two interfaces to
 * three decoder models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Protocol;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The engine and DCC settings of the decoder classes that drive a motor, at NMRA's CVs: CV1
    /// short address, CV2 start, CV6 middle and CV5 top voltage (0 to 63), CV3/CV4 acceleration and
    /// deceleration, CV15 lock, CV17/CV18 long address, CV19 consist address, CV23/CV24 their
    /// adjustment, CV29 (direction, 28 speed steps, speed table, long address), CV66/CV95 trims and
    /// CV67 to CV94 the speed table. The settings NMRA does not place lie on page 8, CV500 to CV503,
    /// which none of these classes' own tables uses.
    /// </summary>
    public abstract partial class BaseDecoder
    {
        /// <summary>
        /// Built once and shared by all instances. The speed table is generated as SpeedStep1 to
        /// SpeedStep28 at CV 66 + step, giving CV67 to CV94 with defaults step × 9, from 9 up to
        /// 252, which still fits in a byte. CV19 and CV29 each appear more than once, either as the
        /// whole byte and as single bits, or as several bits. The "SpeedStep" + step names must
        /// match the property names below exactly, or a lookup finds no entry.
        /// </summary>
        private static readonly Dictionary<string, DecoderSetting> Engine = DecoderSetting.Table(
            Enumerable.Range(1, 28).Select(step => new DecoderSetting("SpeedStep" + step, (ushort)(66 + step), defaultValue: (byte)(step * 9))),
            new DecoderSetting(nameof(IDcc.ShortDccAddress), 1, defaultValue: 3),
            new DecoderSetting(nameof(IEngineBase.EngineVoltageMinimum), 2, defaultValue: 1),
            new DecoderSetting(nameof(IEngineBase.SpeedRateAcceleration), 3, defaultValue: 4),
            new DecoderSetting(nameof(IEngineBase.SpeedRateDeceleration), 4, defaultValue: 4),
            new DecoderSetting(nameof(IEngineBase.EngineVoltageMaximum), 5, defaultValue: 63),
            new DecoderSetting(nameof(IEngineBase.EngineVoltageMedium), 6, defaultValue: 21),
            new DecoderSetting(nameof(IDcc.ProgramingLock), 15),
            new DecoderSetting(nameof(IDcc.LongDccAddress), 17, defaultValue: 0xC0),
            new DecoderSetting(nameof(IDcc.ConsistAddress), 19),
            new DecoderSetting(nameof(IDcc.IsConsistDirectionToggled), 19, eConfigurationVariableType.Bit7),
            new DecoderSetting(nameof(IEngineBase.SpeedAdjustAcceleration), 23),
            new DecoderSetting(nameof(IEngineBase.SpeedAdjustDeceleration), 24),
            new DecoderSetting(nameof(IEngineBase.IsEngineDirectionToggled), 29, eConfigurationVariableType.Bit0),
            new DecoderSetting(nameof(IDcc.IsSpeedSteps28Enabled), 29, eConfigurationVariableType.Bit1, 1),
            new DecoderSetting(nameof(IEngineBase.UseExtendedSpeedCharacteristics), 29, eConfigurationVariableType.Bit4),
            new DecoderSetting(nameof(IDcc.HasLongDccAddress), 29, eConfigurationVariableType.Bit5),
            new DecoderSetting(nameof(IEngineBase.SpeedTrimForward), 66, defaultValue: 128),
            new DecoderSetting(nameof(IEngineBase.SpeedTrimReverse), 95, defaultValue: 128),
            new DecoderSetting(nameof(IEngineBase.WaitTimeOnDirectionChange), 500, page: 8),
            new DecoderSetting(nameof(IEngineBase.UsedInternalSpeedCharacteristics), 501, page: 8),
            new DecoderSetting(nameof(IDcc.DccAckPulseLength), 502, defaultValue: 6, page: 8),
            new DecoderSetting(nameof(IDcc.IsDccEnabled), 503, eConfigurationVariableType.Bit0, 1, page: 8),
            new DecoderSetting(nameof(IDcc.UseDccProgAddress3), 503, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IDcc.DccAcceptProgramingCommandWithoutRepeat), 503, eConfigurationVariableType.Bit2, page: 8));

        /// <summary>
        /// The decoder class's default of a setting, as the property's type; null where the class
        /// keeps no such setting.
        /// </summary>
        internal object GetDefault(string name, Type type)
        {
            DecoderSetting setting;
            try
            {
                // Looks the name up in the class's table; a KeyNotFoundException from the lookup
                // is taken to mean the class has no such setting.
                setting = GetSetting(name);
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
            // Only a stored default of exactly 1 gives true; 0 or any other value gives false.
            if (type == typeof(bool))
                return setting.DefaultValue == 1;
            // The default goes into the high byte to match the layout LongDccAddress reads: CV17's
            // default 0xC0 becomes 0xC000, so CV17 = 0xC0 and CV18 = 0.
            if (type == typeof(ushort))
                return (ushort)(setting.DefaultValue << 8);
            // The (object) cast gives both branches of the conditional one type. Types other than
            // bool, ushort and byte get null.
            return type == typeof(byte) ? (object)setting.DefaultValue : null;
        }

        /// <summary>
        /// Each accessor passes no name of its own, so a property works only while an entry of the
        /// same name exists in Engine.
        /// </summary>
        public bool IsEngineDirectionToggled { get => Get<bool>(); set => Set(value); }
        public byte EngineVoltageMinimum { get => Get<byte>(); set => Set(value); }
        public byte EngineVoltageMedium { get => Get<byte>(); set => Set(value); }
        public byte EngineVoltageMaximum { get => Get<byte>(); set => Set(value); }
        public byte SpeedRateAcceleration { get => Get<byte>(); set => Set(value); }
        public byte SpeedRateDeceleration { get => Get<byte>(); set => Set(value); }
        public byte SpeedAdjustAcceleration { get => Get<byte>(); set => Set(value); }
        public byte SpeedAdjustDeceleration { get => Get<byte>(); set => Set(value); }
        public byte SpeedTrimForward { get => Get<byte>(); set => Set(value); }
        public byte SpeedTrimReverse { get => Get<byte>(); set => Set(value); }
        public byte WaitTimeOnDirectionChange { get => Get<byte>(); set => Set(value); }
        public byte UsedInternalSpeedCharacteristics { get => Get<byte>(); set => Set(value); }
        public bool UseExtendedSpeedCharacteristics { get => Get<bool>(); set => Set(value); }
        public byte SpeedStep1 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep2 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep3 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep4 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep5 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep6 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep7 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep8 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep9 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep10 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep11 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep12 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep13 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep14 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep15 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep16 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep17 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep18 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep19 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep20 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep21 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep22 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep23 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep24 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep25 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep26 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep27 { get => Get<byte>(); set => Set(value); }
        public byte SpeedStep28 { get => Get<byte>(); set => Set(value); }

        /// <summary>
        /// The DCC members use the same Get/Set pattern; their names match the IDcc entries in
        /// Engine.
        /// </summary>
        public bool IsDccEnabled { get => Get<bool>(); set => Set(value); }
        public bool HasLongDccAddress { get => Get<bool>(); set => Set(value); }
        public byte ShortDccAddress { get => Get<byte>(); set => Set(value); }
        public byte ConsistAddress { get => Get<byte>(); set => Set(value); }
        public bool IsConsistDirectionToggled { get => Get<bool>(); set => Set(value); }
        public byte ProgramingLock { get => Get<byte>(); set => Set(value); }
        public bool IsSpeedSteps28Enabled { get => Get<bool>(); set => Set(value); }
        public byte DccAckPulseLength { get => Get<byte>(); set => Set(value); }
        public bool UseDccProgAddress3 { get => Get<bool>(); set => Set(value); }
        public bool DccAcceptProgramingCommandWithoutRepeat { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// CV17 and CV18 as NMRA joins them.
        /// </summary>
        public ushort LongDccAddress
        {
            // The stored ushort is split again: the high byte goes in as CV17 and the low byte as
            // CV18, and the library's ConvertLongAddress joins them into the address.
            get => iDecoder.ConvertLongAddress((byte)(Get<ushort>() >> 8), (byte)Get<ushort>());
            set
            {
                // ConvertLongAddress(value) returns a pair. Key is packed into the high byte and
                // Value into the low byte, so Key 0xC0 and Value 0x00 are stored as 0xC000.
                var cvs = iDecoder.ConvertLongAddress(value);
                Set((ushort)((cvs.Key << 8) | cvs.Value));
            }
        }
    }

    public partial class ZendalixIntelliDrive : IEngineBase, IDcc
    {
    }

    public partial class SolderaSmartDecoderEmergency : IEngineBase, IDcc
    {
    }

    public partial class SolderaSmartDecoderXP5_1 : IEngineBase, IDcc
    {
    }
}
