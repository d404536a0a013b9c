/*
 * Offers a decoder reset and an overwrite of factory settings on the open object's IReset, both
 * run on a worker thread. The reset command does nothing unless IsOptionChecked is set. It
 * unchecks the option after every attempt and shows an error dialog when ResetDecoder reports
 * false.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project.MotorControlTheory;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// The decoder's reset, done only while the option is checked, or its settings overwritten with
    /// their factory values.
    /// </summary>
    public class DecoderResetViewModel : BaseViewModel
    {
        private readonly IReset reset;
        private bool isOptionChecked;

        public DecoderResetViewModel() : this(MasterViewModel.OpenObject as IReset)
        {
        }

        public DecoderResetViewModel(IReset reset)
        {
            this.reset = reset;
            Title = Translation.GetTranslation("menu.decoderReset");
            ExecuteResetCommand = new Command(async () =>
            {
                if (!IsOptionChecked)
                {
                    return;
                }

                bool done = await Task.Run(() => reset.ResetDecoder());
                // Unchecked whether the reset worked or not, so every further reset needs the
                // option checked again.
                IsOptionChecked = false;
                if (!done)
                {
                    await Application.Current.MainPage.DisplayAlert(Translation.GetTranslation("dialog.resetErrorTitle"), Translation.GetTranslation("dialog.resetErrorMessage"), Translation.GetTranslation("dialog.ok"));
                }
            });
            // Runs without the option check, and its result is neither looked at nor reported.
            OverwriteFactorySettingsCommand = new Command(async () => await Task.Run(() => reset.OverwriteFactorySettings()));
        }

        /// <summary>The reset acts only while this is checked.</summary>
        public bool IsOptionChecked
        {
            get => isOptionChecked;
            set => SetProperty(ref isOptionChecked, value);
        }

        /// <summary>
        /// Read from the reset object on each get rather than stored.
        /// </summary>
        public bool HasOverwriteFactorySettings => reset.HasOverwriteFactorySettings;

        public ICommand ExecuteResetCommand { get; }

        public ICommand OverwriteFactorySettingsCommand { get; }
    }
}
