/*
 * Shows an IDecoderDetail for the open object. If that object is an IDecoderDetails, the detail is
 * read from it behind a busy overlay each time the page becomes loaded; otherwise the object
 * itself serves as the detail. Setting DecoderDetail also raises DecoderUpdateAvailable. Updating
 * installs firmware behind a progress overlay fed by a ProgressStateInfo, then reads the detail
 * again on success or shows an error dialog.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.EventArgs;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// A decoder's identity: read from the decoder on the station's track each time the page is
    /// shown, or the decoder's own; and its firmware update when the product database holds a newer one.
    /// </summary>
    public class DecoderDetailViewModel : BaseViewModel
    {
        private readonly object currentObject;
        private IDecoderDetail decoderDetail;

        /// <summary>
        /// This form takes the object whose menu is open from MasterViewModel.OpenObject.
        /// </summary>
        public DecoderDetailViewModel() : this(MasterViewModel.OpenObject)
        {
        }

        public DecoderDetailViewModel(object currentObject)
        {
            this.currentObject = currentObject;
            Title = Translation.GetTranslation("menu.decoderDetail");
            UpdateDecoderCommand = new Command(async () => await UpdateDecoder());
        }

        public IDecoderDetail DecoderDetail
        {
            get => decoderDetail;
            private set
            {
                SetProperty(ref decoderDetail, value);
                // DecoderUpdateAvailable is computed from DecoderDetail, so it has to be raised on
                // every change.
                OnPropertyChanged(nameof(DecoderUpdateAvailable));
            }
        }

        /// <summary>
        /// A null detail counts as false through the == true comparison.
        /// </summary>
        public bool DecoderUpdateAvailable => DecoderDetail?.IsFirmwareUpdateAvailable == true;

        public ICommand UpdateDecoderCommand { get; }

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                // Reads only on a change from false to true, once per appearance.
                bool appearing = value && !base.IsLoaded;
                base.IsLoaded = value;
                if (appearing)
                {
                    // Not awaited, so the setter returns at once and the detail arrives later.
                    _ = Read();
                }
            }
        }

        private async Task Read()
        {
            if (currentObject is IDecoderDetails decoderDetails)
            {
                BrilaTor.Models.App.OnShowHud(this, new ShowHudEventArgs { HudType = ShowHudEventArgs.eHudType.Default, Message = Translation.GetTranslation("process.readingCV") });
                IDecoderDetail read = await decoderDetails.ReadDecoderDetail(null);
                BrilaTor.Models.App.OnRemoveHud(this, EventArgs.Empty);
                // Left meanwhile: the page no longer shows it.
                if (IsLoaded)
                {
                    DecoderDetail = read;
                }
            }
            else
            {
                // An object that is neither interface yields null, which keeps
                // DecoderUpdateAvailable false.
                DecoderDetail = currentObject as IDecoderDetail;
            }
        }

        private async Task UpdateDecoder()
        {
            var progressState = new BrilaTor.Models.ProgressStateInfo { Message = Translation.GetTranslation("progress.updateInstall") };
            var hudEventArgs = new ShowHudEventArgs { HudType = ShowHudEventArgs.eHudType.InfiniteProgressAndMessage, Message = progressState.Message };
            // Each progress change is copied into hudEventArgs, the same instance handed to
            // OnShowHud below, so the shown overlay's args follow progressState.
            progressState.PropertyChanged += (sender, e) =>
            {
                hudEventArgs.Message = progressState.Message;
                hudEventArgs.Progress = progressState.Progress;
            };
            BrilaTor.Models.App.OnShowHud(this, hudEventArgs);
            bool updated = await DecoderDetail.InstallFirmwareUpdate(progressState);
            BrilaTor.Models.App.OnRemoveHud(this, EventArgs.Empty);
            if (updated)
            {
                // On success the detail is taken again, which raises DecoderUpdateAvailable for
                // the new firmware state.
                await Read();
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert(Translation.GetTranslation("dialog.updateErrorTitle"), Translation.GetTranslation("dialog.updateErrorMessage"), Translation.GetTranslation("dialog.ok"));
            }
        }
    }
}
