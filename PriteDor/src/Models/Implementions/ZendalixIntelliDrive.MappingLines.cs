/*
 * Maps the decoder's function mapping configuration onto objects whose properties stand for single
 * configuration variables. A complex mapping line turns its line number into a page, a bank and a
 * CV address. It asks the decoder for each on key, off key, output and condition bit as a separate
 * configuration variable, and it requests that variable again on every property access. IsUsed,
 * Clear and GetCv use the same addressing through GetByte, so changing Get changes all of them.
 * The sound mapping class works by key instead: it looks up named settings for 32 sound slots plus
 * mute and volume control, and counts the function key as used wherever one of those settings
 * holds the key's number.
 */
using System.Linq;
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;
using BrilaTorConfigurationVariable = BrilaTor.Models.Decoders.ConfigurationVariable;

namespace PriteDor.Models.Implementions
{
    public partial class ZendalixIntelliDrive
    {
        /// <summary>
        /// One of the decoder's 32 complex mapping lines (Index 1 to 32). Lines lie on page 3 (CV31),
        /// sixteen to a bank (CV32 0 and 1), sixteen CVs each from CV 257: bytes 0 to 3 hold the on
        /// keys F0 to F28 (key n in bit n mod 8 of byte n / 8), bytes 4 to 7 the off keys, bytes 8
        /// to 11 the outputs (one bit each, in the order of the Out properties), byte 12 the
        /// conditions (bit 0 driving, bit 1 standing, bit 2 forwards, bit 3 backwards).
        /// </summary>
        public class ZendalixIntelliDriveFunctionComplexMappingLine
        {
            /// <summary>
            /// Passed as the page argument on every access, so all 32 lines share one page and are
            /// told apart only by bank and CV.
            /// </summary>
            private const byte Page = 3;
            /// <summary>
            /// Stride between consecutive lines within a bank. Sixteen lines of 16 CVs fill CV 257
            /// to 512 of each bank.
            /// </summary>
            private const int LineLength = 16;
            /// <summary>
            /// Only offsets 0 to 12 carry data. Clear zeroes just these, so offsets 13 to 15 of a
            /// line are never written by this class.
            /// </summary>
            private const int UsedLength = 13;

            /// <summary>
            /// Index is expected to be 1 to 32, the range the bank and CV formulas in Get assume.
            /// The constructor does not check it.
            /// </summary>
            public ZendalixIntelliDriveFunctionComplexMappingLine(ZendalixIntelliDrive decoder, byte index)
            {
                Decoder = decoder;
                Index = index;
            }

            public ZendalixIntelliDrive Decoder { get; private set; }

            public byte Index { get; private set; }

            /// <summary>
            /// A line is in use while any key switches it on.
            /// </summary>
            public bool IsUsed => Enumerable.Range(0, 4).Any(i => (GetByte(i).Value ?? 0) != 0);

            /// <summary>
            /// Writes 0 to each of the 13 used bytes, one configuration variable at a time. On
            /// keys, off keys, outputs and conditions all end up empty, and because bytes 0 to 3
            /// are then zero, IsUsed reports false afterwards.
            /// </summary>
            public void Clear()
            {
                for (int i = 0; i < UsedLength; i++)
                    GetByte(i).Value = 0;
            }

            /// <summary>
            /// The whole bytes first to first + count - 1 of the line, as shown in CV lists.
            /// </summary>
            public ConfigurationVariable[] GetCv(int first, int count)
            {
                return Enumerable.Range(first, count).Select(i => new ConfigurationVariable(GetByte(i), true)).ToArray();
            }

            /// <summary>
            /// Whole-byte access, used for the in-use test, for clearing and for CV lists, in
            /// contrast to the single-bit access of GetBit.
            /// </summary>
            private BrilaTorConfigurationVariable GetByte(int offset)
            {
                return Get(offset, eConfigurationVariableType.Byte);
            }

            private BrilaTorConfigurationVariable Get(int offset, eConfigurationVariableType type)
            {
                // Bank is (Index - 1) / 16 and the line's first CV is 257 + ((Index - 1) % 16) *
                // 16. For example, Index 20 at offset 8 gives bank 1 and CV 257 + 3 * 16 + 8 =
                // 313. Index 32 gives bank 1, CV 497 to 512. The label passed last names the line
                // number, so every CV of one line shares the same label.
                return Decoder.Decoder.GetConfigurationVariable(Page, (byte)((Index - 1) / 16), (ushort)(257 + ((Index - 1) % 16) * LineLength + offset), type, $"Function mapping {Index}");
            }

            private BrilaTorConfigurationVariable GetBit(int bit, int firstByte)
            {
                // Splits a running bit number into the byte offset bit / 8 from firstByte and the
                // bit position bit % 8. The position is cast straight to
                // eConfigurationVariableType to pick that bit. For example, GetBit(21, 8) reads
                // bit 5 of offset 10, and GetBit(28, 0) reads bit 4 of offset 3.
                return Get(firstByte + bit / 8, (eConfigurationVariableType)(bit % 8));
            }

            /// <summary>
            /// On keys F0 to F28 use bits 0 to 28 counted from byte 0. F28 lands in bit 4 of byte
            /// 3, so bits 5 to 7 of byte 3 have no property.
            /// </summary>
            public BrilaTorConfigurationVariable OnF0ConfigurationVariable => GetBit(0, 0);
            public BrilaTorConfigurationVariable OnF1ConfigurationVariable => GetBit(1, 0);
            public BrilaTorConfigurationVariable OnF2ConfigurationVariable => GetBit(2, 0);
            public BrilaTorConfigurationVariable OnF3ConfigurationVariable => GetBit(3, 0);
            public BrilaTorConfigurationVariable OnF4ConfigurationVariable => GetBit(4, 0);
            public BrilaTorConfigurationVariable OnF5ConfigurationVariable => GetBit(5, 0);
            public BrilaTorConfigurationVariable OnF6ConfigurationVariable => GetBit(6, 0);
            public BrilaTorConfigurationVariable OnF7ConfigurationVariable => GetBit(7, 0);
            public BrilaTorConfigurationVariable OnF8ConfigurationVariable => GetBit(8, 0);
            public BrilaTorConfigurationVariable OnF9ConfigurationVariable => GetBit(9, 0);
            public BrilaTorConfigurationVariable OnF10ConfigurationVariable => GetBit(10, 0);
            public BrilaTorConfigurationVariable OnF11ConfigurationVariable => GetBit(11, 0);
            public BrilaTorConfigurationVariable OnF12ConfigurationVariable => GetBit(12, 0);
            public BrilaTorConfigurationVariable OnF13ConfigurationVariable => GetBit(13, 0);
            public BrilaTorConfigurationVariable OnF14ConfigurationVariable => GetBit(14, 0);
            public BrilaTorConfigurationVariable OnF15ConfigurationVariable => GetBit(15, 0);
            public BrilaTorConfigurationVariable OnF16ConfigurationVariable => GetBit(16, 0);
            public BrilaTorConfigurationVariable OnF17ConfigurationVariable => GetBit(17, 0);
            public BrilaTorConfigurationVariable OnF18ConfigurationVariable => GetBit(18, 0);
            public BrilaTorConfigurationVariable OnF19ConfigurationVariable => GetBit(19, 0);
            public BrilaTorConfigurationVariable OnF20ConfigurationVariable => GetBit(20, 0);
            public BrilaTorConfigurationVariable OnF21ConfigurationVariable => GetBit(21, 0);
            public BrilaTorConfigurationVariable OnF22ConfigurationVariable => GetBit(22, 0);
            public BrilaTorConfigurationVariable OnF23ConfigurationVariable => GetBit(23, 0);
            public BrilaTorConfigurationVariable OnF24ConfigurationVariable => GetBit(24, 0);
            public BrilaTorConfigurationVariable OnF25ConfigurationVariable => GetBit(25, 0);
            public BrilaTorConfigurationVariable OnF26ConfigurationVariable => GetBit(26, 0);
            public BrilaTorConfigurationVariable OnF27ConfigurationVariable => GetBit(27, 0);
            public BrilaTorConfigurationVariable OnF28ConfigurationVariable => GetBit(28, 0);
            /// <summary>
            /// Off keys repeat the on-key layout four bytes further on. For example, OffF9 is
            /// GetBit(9, 4), bit 1 of byte 5.
            /// </summary>
            public BrilaTorConfigurationVariable OffF0ConfigurationVariable => GetBit(0, 4);
            public BrilaTorConfigurationVariable OffF1ConfigurationVariable => GetBit(1, 4);
            public BrilaTorConfigurationVariable OffF2ConfigurationVariable => GetBit(2, 4);
            public BrilaTorConfigurationVariable OffF3ConfigurationVariable => GetBit(3, 4);
            public BrilaTorConfigurationVariable OffF4ConfigurationVariable => GetBit(4, 4);
            public BrilaTorConfigurationVariable OffF5ConfigurationVariable => GetBit(5, 4);
            public BrilaTorConfigurationVariable OffF6ConfigurationVariable => GetBit(6, 4);
            public BrilaTorConfigurationVariable OffF7ConfigurationVariable => GetBit(7, 4);
            public BrilaTorConfigurationVariable OffF8ConfigurationVariable => GetBit(8, 4);
            public BrilaTorConfigurationVariable OffF9ConfigurationVariable => GetBit(9, 4);
            public BrilaTorConfigurationVariable OffF10ConfigurationVariable => GetBit(10, 4);
            public BrilaTorConfigurationVariable OffF11ConfigurationVariable => GetBit(11, 4);
            public BrilaTorConfigurationVariable OffF12ConfigurationVariable => GetBit(12, 4);
            public BrilaTorConfigurationVariable OffF13ConfigurationVariable => GetBit(13, 4);
            public BrilaTorConfigurationVariable OffF14ConfigurationVariable => GetBit(14, 4);
            public BrilaTorConfigurationVariable OffF15ConfigurationVariable => GetBit(15, 4);
            public BrilaTorConfigurationVariable OffF16ConfigurationVariable => GetBit(16, 4);
            public BrilaTorConfigurationVariable OffF17ConfigurationVariable => GetBit(17, 4);
            public BrilaTorConfigurationVariable OffF18ConfigurationVariable => GetBit(18, 4);
            public BrilaTorConfigurationVariable OffF19ConfigurationVariable => GetBit(19, 4);
            public BrilaTorConfigurationVariable OffF20ConfigurationVariable => GetBit(20, 4);
            public BrilaTorConfigurationVariable OffF21ConfigurationVariable => GetBit(21, 4);
            public BrilaTorConfigurationVariable OffF22ConfigurationVariable => GetBit(22, 4);
            public BrilaTorConfigurationVariable OffF23ConfigurationVariable => GetBit(23, 4);
            public BrilaTorConfigurationVariable OffF24ConfigurationVariable => GetBit(24, 4);
            public BrilaTorConfigurationVariable OffF25ConfigurationVariable => GetBit(25, 4);
            public BrilaTorConfigurationVariable OffF26ConfigurationVariable => GetBit(26, 4);
            public BrilaTorConfigurationVariable OffF27ConfigurationVariable => GetBit(27, 4);
            public BrilaTorConfigurationVariable OffF28ConfigurationVariable => GetBit(28, 4);
            /// <summary>
            /// Outputs run from bit 0 of byte 8 in the order the properties are listed. All 32 bits
            /// of bytes 8 to 11 are used; OutAUX7 at bit 8 is the first output in byte 9.
            /// </summary>
            public BrilaTorConfigurationVariable OutAUX0_FRONTConfigurationVariable => GetBit(0, 8);
            public BrilaTorConfigurationVariable OutAUX0_REARConfigurationVariable => GetBit(1, 8);
            public BrilaTorConfigurationVariable OutAUX1ConfigurationVariable => GetBit(2, 8);
            public BrilaTorConfigurationVariable OutAUX2ConfigurationVariable => GetBit(3, 8);
            public BrilaTorConfigurationVariable OutAUX3ConfigurationVariable => GetBit(4, 8);
            public BrilaTorConfigurationVariable OutAUX4ConfigurationVariable => GetBit(5, 8);
            public BrilaTorConfigurationVariable OutAUX5ConfigurationVariable => GetBit(6, 8);
            public BrilaTorConfigurationVariable OutAUX6ConfigurationVariable => GetBit(7, 8);
            public BrilaTorConfigurationVariable OutAUX7ConfigurationVariable => GetBit(8, 8);
            public BrilaTorConfigurationVariable OutAUX8ConfigurationVariable => GetBit(9, 8);
            /// <summary>
            /// The second group of AUX outputs starts at bit 10, which is bit 2 of byte 9, and runs
            /// to bit 17, which is bit 1 of byte 10.
            /// </summary>
            public BrilaTorConfigurationVariable OutAUX0_P2ConfigurationVariable => GetBit(10, 8);
            public BrilaTorConfigurationVariable OutAUX1_P2ConfigurationVariable => GetBit(11, 8);
            public BrilaTorConfigurationVariable OutAUX2_P2ConfigurationVariable => GetBit(12, 8);
            public BrilaTorConfigurationVariable OutAUX3_P2ConfigurationVariable => GetBit(13, 8);
            public BrilaTorConfigurationVariable OutAUX4_P2ConfigurationVariable => GetBit(14, 8);
            public BrilaTorConfigurationVariable OutAUX5_P2ConfigurationVariable => GetBit(15, 8);
            public BrilaTorConfigurationVariable OutAUX6_P2ConfigurationVariable => GetBit(16, 8);
            public BrilaTorConfigurationVariable OutAUX7_P2ConfigurationVariable => GetBit(17, 8);
            /// <summary>
            /// ABV1 to ABV3 occupy bits 2 to 4 of byte 10, directly followed by Staging at bit 5
            /// and CROSS at bit 6.
            /// </summary>
            public BrilaTorConfigurationVariable OutABV1ConfigurationVariable => GetBit(18, 8);
            public BrilaTorConfigurationVariable OutABV2ConfigurationVariable => GetBit(19, 8);
            public BrilaTorConfigurationVariable OutABV3ConfigurationVariable => GetBit(20, 8);
            public BrilaTorConfigurationVariable OutStagingConfigurationVariable => GetBit(21, 8);
            public BrilaTorConfigurationVariable OutCROSSConfigurationVariable => GetBit(22, 8);
            public BrilaTorConfigurationVariable OutSUSICLKConfigurationVariable => GetBit(23, 8);
            public BrilaTorConfigurationVariable OutSUSIDATAConfigurationVariable => GetBit(24, 8);
            public BrilaTorConfigurationVariable OutSUSIF22ConfigurationVariable => GetBit(25, 8);
            public BrilaTorConfigurationVariable OutSUSIF23ConfigurationVariable => GetBit(26, 8);
            public BrilaTorConfigurationVariable OutSUSIF24ConfigurationVariable => GetBit(27, 8);
            public BrilaTorConfigurationVariable OutSUSIF25ConfigurationVariable => GetBit(28, 8);
            public BrilaTorConfigurationVariable OutSUSIF26ConfigurationVariable => GetBit(29, 8);
            public BrilaTorConfigurationVariable OutSUSIF27ConfigurationVariable => GetBit(30, 8);
            /// <summary>
            /// Bit 31 maps to bit 7 of byte 11, the last output bit and the last bit before the
            /// condition byte.
            /// </summary>
            public BrilaTorConfigurationVariable OutSUSIF28ConfigurationVariable => GetBit(31, 8);
            /// <summary>
            /// The condition bits sit in byte 12, the last byte Clear zeroes. Only bits 0 to 3 have
            /// properties, and the on-key bytes alone decide IsUsed, so conditions set without any
            /// on key still count as unused.
            /// </summary>
            public BrilaTorConfigurationVariable DrivingGoConfigurationVariable => GetBit(0, 12);
            public BrilaTorConfigurationVariable DrivingStopConfigurationVariable => GetBit(1, 12);
            public BrilaTorConfigurationVariable DirectionForwardConfigurationVariable => GetBit(2, 12);
            public BrilaTorConfigurationVariable DirectionBackwardConfigurationVariable => GetBit(3, 12);
        }

        public partial class SolderaSmartDecoder4_1SoundFunctionMapping
        {
            /// <summary>
            /// The function key may be null. In that case IsUsed is false and Clear does nothing.
            /// </summary>
            public SolderaSmartDecoder4_1SoundFunctionMapping(ZendalixIntelliDrive decoder, IFunctionKey functionKey)
            {
                Decoder = decoder;
                FunctionKey = functionKey;
            }

            public ZendalixIntelliDrive Decoder { get; private set; }

            /// <summary>
            /// Settable after construction. IsUsed and Clear always compare against the key held at
            /// the moment they run, so reassigning it changes which settings they match.
            /// </summary>
            public IFunctionKey FunctionKey { get; set; }

            /// <summary>
            /// In use while a sound slot, mute or the volume control names the key.
            /// </summary>
            public bool IsUsed => FunctionKey != null && GetConfigurationVariables().Any(configurationVariable => (configurationVariable.Value ?? configurationVariable.DefaultValue) == FunctionKey.Number);

            /// <summary>
            /// Frees every slot, mute and volume control that names the key (255 = no key).
            /// </summary>
            public void Clear()
            {
                // With no key there is no number to match, so nothing is freed.
                if (FunctionKey == null)
                    return;
                // A setting with no value is compared by its default. A setting that was never
                // written, but whose default equals the key number, therefore also gets 0xFF
                // written here. After the loop none of the 34 settings match the key, so IsUsed
                // becomes false.
                foreach (var configurationVariable in GetConfigurationVariables().Where(item => (item.Value ?? item.DefaultValue) == FunctionKey.Number))
                    configurationVariable.Value = 0xFF;
            }

            /// <summary>
            /// Collects 34 settings in a fixed order: sound slots 1 to 32, then mute, then volume
            /// control. Each call resolves them anew through Settings and the decoder. IsUsed and
            /// Clear both rely on this one list, so a setting added here is also covered by both.
            /// </summary>
            private BrilaTorConfigurationVariable[] GetConfigurationVariables()
            {
                // The method group passes each slot number from Range straight to
                // GetSoundslotConfigurationVariable.
                return Enumerable.Range(1, 32).Select(GetSoundslotConfigurationVariable).Concat(new[] { VolumeMuteConfigurationVariable, VolumeRegulationConfigurationVariable }).ToArray();
            }

            internal BrilaTorConfigurationVariable GetSoundslotConfigurationVariable(int soundslot)
            {
                // The slot number is zero-padded to two digits, so slot 1 looks up the key
                // Soundslot01 and slot 32 looks up Soundslot32. The entry is then resolved against
                // the decoder's own Decoder object.
                return Settings[$"Soundslot{soundslot:00}"].Get(Decoder.Decoder);
            }

            /// <summary>
            /// Mute and volume control are found by fixed keys in the same Settings lookup, and are
            /// resolved against the same decoder as the slots.
            /// </summary>
            public BrilaTorConfigurationVariable VolumeMuteConfigurationVariable => Settings["VolumeMute"].Get(Decoder.Decoder);
            public BrilaTorConfigurationVariable VolumeRegulationConfigurationVariable => Settings["VolumeRegulation"].Get(Decoder.Decoder);
            /// <summary>
            /// Each SoundslotNN property forwards to GetSoundslotConfigurationVariable with the
            /// number in its name. Slot numbers and keys therefore always agree, because the key is
            /// built from that number.
            /// </summary>
            public BrilaTorConfigurationVariable Soundslot01ConfigurationVariable => GetSoundslotConfigurationVariable(1);
            public BrilaTorConfigurationVariable Soundslot02ConfigurationVariable => GetSoundslotConfigurationVariable(2);
            public BrilaTorConfigurationVariable Soundslot03ConfigurationVariable => GetSoundslotConfigurationVariable(3);
            public BrilaTorConfigurationVariable Soundslot04ConfigurationVariable => GetSoundslotConfigurationVariable(4);
            public BrilaTorConfigurationVariable Soundslot05ConfigurationVariable => GetSoundslotConfigurationVariable(5);
            public BrilaTorConfigurationVariable Soundslot06ConfigurationVariable => GetSoundslotConfigurationVariable(6);
            public BrilaTorConfigurationVariable Soundslot07ConfigurationVariable => GetSoundslotConfigurationVariable(7);
            public BrilaTorConfigurationVariable Soundslot08ConfigurationVariable => GetSoundslotConfigurationVariable(8);
            public BrilaTorConfigurationVariable Soundslot09ConfigurationVariable => GetSoundslotConfigurationVariable(9);
            public BrilaTorConfigurationVariable Soundslot10ConfigurationVariable => GetSoundslotConfigurationVariable(10);
            public BrilaTorConfigurationVariable Soundslot11ConfigurationVariable => GetSoundslotConfigurationVariable(11);
            public BrilaTorConfigurationVariable Soundslot12ConfigurationVariable => GetSoundslotConfigurationVariable(12);
            public BrilaTorConfigurationVariable Soundslot13ConfigurationVariable => GetSoundslotConfigurationVariable(13);
            public BrilaTorConfigurationVariable Soundslot14ConfigurationVariable => GetSoundslotConfigurationVariable(14);
            public BrilaTorConfigurationVariable Soundslot15ConfigurationVariable => GetSoundslotConfigurationVariable(15);
            public BrilaTorConfigurationVariable Soundslot16ConfigurationVariable => GetSoundslotConfigurationVariable(16);
            public BrilaTorConfigurationVariable Soundslot17ConfigurationVariable => GetSoundslotConfigurationVariable(17);
            public BrilaTorConfigurationVariable Soundslot18ConfigurationVariable => GetSoundslotConfigurationVariable(18);
            public BrilaTorConfigurationVariable Soundslot19ConfigurationVariable => GetSoundslotConfigurationVariable(19);
            public BrilaTorConfigurationVariable Soundslot20ConfigurationVariable => GetSoundslotConfigurationVariable(20);
            public BrilaTorConfigurationVariable Soundslot21ConfigurationVariable => GetSoundslotConfigurationVariable(21);
            public BrilaTorConfigurationVariable Soundslot22ConfigurationVariable => GetSoundslotConfigurationVariable(22);
            public BrilaTorConfigurationVariable Soundslot23ConfigurationVariable => GetSoundslotConfigurationVariable(23);
            public BrilaTorConfigurationVariable Soundslot24ConfigurationVariable => GetSoundslotConfigurationVariable(24);
            public BrilaTorConfigurationVariable Soundslot25ConfigurationVariable => GetSoundslotConfigurationVariable(25);
            public BrilaTorConfigurationVariable Soundslot26ConfigurationVariable => GetSoundslotConfigurationVariable(26);
            public BrilaTorConfigurationVariable Soundslot27ConfigurationVariable => GetSoundslotConfigurationVariable(27);
            public BrilaTorConfigurationVariable Soundslot28ConfigurationVariable => GetSoundslotConfigurationVariable(28);
            public BrilaTorConfigurationVariable Soundslot29ConfigurationVariable => GetSoundslotConfigurationVariable(29);
            public BrilaTorConfigurationVariable Soundslot30ConfigurationVariable => GetSoundslotConfigurationVariable(30);
            public BrilaTorConfigurationVariable Soundslot31ConfigurationVariable => GetSoundslotConfigurationVariable(31);
            public BrilaTorConfigurationVariable Soundslot32ConfigurationVariable => GetSoundslotConfigurationVariable(32);
        }
    }
}
