using System;
using System.Linq;
using System.Windows.Input;
using PriteDor.Models;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Engine
{
    /// <summary>
    /// Base of the engine and analog settings pages' view models: the decoder or project whose
    /// settings the page edits through its interfaces, and Reset, which sets the page's settings back
    /// to the defaults of the decoder class (a project's: its decoder's class).
    /// </summary>
    public abstract class DecoderSettingsViewModel : BaseViewModel
    {
        private readonly Type[] resetInterfaces;

        protected DecoderSettingsViewModel(object currentObject, params Type[] resetInterfaces)
        {
            CurrentObject = currentObject;
            this.resetInterfaces = resetInterfaces;
            ResetCommand = new Command(Reset);
            Settings = new SettingsByName(currentObject, resetInterfaces);

            // A decoder on a station whose track is off is read and written on the programming
            // track.
            var station = (CurrentObject as BaseDecoder)?.Decoder.Car?.CommandStation;
            if (station != null && station.PowerMode == (ushort)PowerMode.Stop)
                station.PowerMode = (ushort)PowerMode.ProgrammingTrack;
        }

        public object CurrentObject { get; }

        public ICommand ResetCommand { get; }

        /// <summary>
        /// The settings of the page's interfaces, as its bindings read and write them.
        /// </summary>
        public SettingsByName Settings { get; }

        /// <summary>
        /// Whether the page shows, and so resets, this setting of its interfaces.
        /// </summary>
        protected virtual bool Resets(string name) => true;

        protected virtual void Reset()
        {
            var decoder = CurrentObject as BaseDecoder ?? (CurrentObject as ProjectFile)?.DecoderInternal;
            if (decoder == null)
                return;
            foreach (var property in resetInterfaces.Where(type => type.IsInstanceOfType(CurrentObject)).SelectMany(type => type.GetProperties()).Where(property => property.CanWrite && Resets(property.Name)))
            {
                var value = decoder.GetDefault(property.Name, property.PropertyType);
                if (value != null)
                    property.SetValue(CurrentObject, value);
            }
        }
    }
}
