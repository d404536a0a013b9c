using System.Linq;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The SmartDecoder 4.1 with sound: each sound slot, mute and the volume control are switched
    /// by a key (the CVs of the IntelliDrive sound mapping).
    /// </summary>
    public partial class SolderaSmartDecoder4_1Sound : SolderaSmartDecoder4_1, ISounds, ISoundVolumeControl, ISoundFader
    {
        public SolderaSmartDecoder4_1Sound(BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1Sound decoder) : base(decoder)
        {
        }

        public IFunctionKey FunctionKeyForVolumeControl
        {
            get => GetFunctionKey(new SolderaSmartDecoder4_1SoundFunctionMapping(this, null).VolumeRegulationConfigurationVariable.Value ?? 0xFF);
            set
            {
                new SolderaSmartDecoder4_1SoundFunctionMapping(this, null).VolumeRegulationConfigurationVariable.Value = value?.Number ?? 0xFF;
                OnPropertyChanged();
            }
        }

        public IFunctionKey FunctionKeyForSoundFader
        {
            get => GetFunctionKey(new SolderaSmartDecoder4_1SoundFunctionMapping(this, null).VolumeMuteConfigurationVariable.Value ?? 0xFF);
            set
            {
                new SolderaSmartDecoder4_1SoundFunctionMapping(this, null).VolumeMuteConfigurationVariable.Value = value?.Number ?? 0xFF;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The decoder's 32 sound slots with the key that plays each.
        /// </summary>
        public override ISoundslot[] GetSoundslots()
        {
            var soundMapping = new SolderaSmartDecoder4_1SoundFunctionMapping(this, null);
            return Enumerable.Range(1, 32).Select(id => (ISoundslot)new Soundslot((byte)id, soundMapping.GetSoundslotConfigurationVariable(id).Value ?? 0xFF)).ToArray();
        }

        public class Soundslot : ISoundslot
        {
            public Soundslot(byte id, byte function)
            {
                Id = id;
                Function = function;
            }

            public byte Id { get; private set; }

            /// <summary>
            /// The key that plays the slot, 255 for none.
            /// </summary>
            public byte Function { get; private set; }
        }
    }
}
