/*
 * Shows the programmer's running firmware version and the newest one the database offers, and
 * installs it. Each time the page appears a check updates the offered version; install shows a
 * progress HUD fed from a ProgressStateInfo, removes it when done, re-reads the running version
 * and reports a failure with an alert.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Models;
using BrilaTor.Translation;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Debugger
{
    /// <summary>
    /// The programmer's own firmware: the version it runs, the one the product database holds
    /// (looked up each time the page is shown) and its installation.
    /// </summary>
    public class FirmwareViewModel : BaseViewModel
    {
        private readonly SolderaSmartProgrammer solderaSmartProgrammer;
        private string firmware1CurrentVersion;
        private string firmware1AvailableVersion;

        public FirmwareViewModel(SolderaSmartProgrammer solderaSmartProgrammer)
        {
            this.solderaSmartProgrammer = solderaSmartProgrammer;
            Title = Translation.GetTranslation("menu.update");
            // Until the database is asked, nothing other than the running version is known.
            firmware1CurrentVersion = firmware1AvailableVersion = solderaSmartProgrammer.Firmware;
            CheckForUpdateCommand = new Command(async () => await CheckForUpdate());
            InstallUpdateCommand = new Command(async () => await InstallUpdate());
        }

        public ICommand CheckForUpdateCommand { get; }

        public ICommand InstallUpdateCommand { get; }

        public string Firmware1CurrentVersion
        {
            get => firmware1CurrentVersion;
            private set => SetProperty(ref firmware1CurrentVersion, value);
        }

        public string Firmware1AvailableVersion
        {
            get => firmware1AvailableVersion;
            private set => SetProperty(ref firmware1AvailableVersion, value);
        }

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                // The appearing test must be taken before base.IsLoaded changes; the check runs
                // only on the hidden-to-shown change, after the base has recorded it.
                bool appearing = value && !base.IsLoaded;
                base.IsLoaded = value;
                if (appearing)
                {
                    CheckForUpdateCommand.Execute(null);
                }
            }
        }

        private async Task CheckForUpdate()
        {
            // The check's own result is not used; the offered version is read from
            // AvailableFirmware afterwards.
            await solderaSmartProgrammer.FirmwareCheckUpdate();
            // With nothing offered, the running version is shown, so both versions match; e.g.
            // running 1.2 with no offer shows 1.2 twice.
            Firmware1AvailableVersion = solderaSmartProgrammer.AvailableFirmware ?? solderaSmartProgrammer.Firmware;
            // The page looks at the current version's change to show or hide Install.
            OnPropertyChanged(nameof(Firmware1CurrentVersion));
        }

        private async Task InstallUpdate()
        {
            var progressState = new ProgressStateInfo { Message = Translation.GetTranslation("progress.updateInstall") };
            var hudEventArgs = new BrilaTor.EventArgs.ShowHudEventArgs
            {
                HudType = BrilaTor.EventArgs.ShowHudEventArgs.eHudType.InfiniteProgressAndMessage,
                Message = progressState.Message,
            };
            // Each progress change is copied into the same arguments object passed to OnShowHud
            // below.
            progressState.PropertyChanged += (sender, e) => hudEventArgs.Progress = progressState.Progress;
            BrilaTor.Models.App.OnShowHud(this, hudEventArgs);
            bool updated = await solderaSmartProgrammer.UpdateFirmware(progressState);
            // The HUD is removed whatever the outcome, before any alert appears.
            BrilaTor.Models.App.OnRemoveHud(this, EventArgs.Empty);
            // Re-read after installing, so success shows the new version and failure the one still
            // running; the setter also notifies the page.
            Firmware1CurrentVersion = solderaSmartProgrammer.Firmware;
            if (!updated)
            {
                await Application.Current.MainPage.DisplayAlert(Translation.GetTranslation("dialog.updateErrorTitle"), Translation.GetTranslation("dialog.updateErrorMessage"), Translation.GetTranslation("dialog.ok"));
            }
        }
    }
}
