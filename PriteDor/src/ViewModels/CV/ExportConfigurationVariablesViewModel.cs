using System.Linq;
using System.Text;
using System.Windows.Input;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.CV
{
    /// <summary>
    /// Saves the CVs known of the decoder to a file of the platform's choosing, one line each:
    /// CV31 (page), CV32 (bank), CV and value, separated by ";".
    /// </summary>
    public class ExportConfigurationVariablesViewModel : ConfigurationVariablesViewModel
    {
        public ExportConfigurationVariablesViewModel() : base(MasterViewModel.OpenObject)
        {
            Title = Translation.GetTranslation("menu.exportConfigurationVariables");
            ExportCommand = new Command(async () =>
            {
                var lines = Decoder.GetConfigurationVariables().Select(cv => $"{cv.Page};{cv.Bank};{cv.Index};{BrilaTor.Models.Decoders.ConfigurationVariable.GetFullByteCV(cv)}");
                var options = new FilePickerOptions
                {
                    PickerTitle = Title,
                    FileExtension = "csv",
                    FileTypes = new FilePickerOptions.FileTypeList(new[] { Translation.GetTranslation("filter.exportConfigurationVariables") })
                };
                bool saved = await DependencyService.Get<IFileAccess>().SaveDataToFile(options, Encoding.UTF8.GetBytes(string.Join("\r\n", new[] { "CV31;CV32;CV;Value" }.Concat(lines)) + "\r\n"), Decoder.Name);
                Say(saved ? "info.cvsExported" : "error.cvsNotExported");
            });
        }

        public ICommand ExportCommand { get; }

        /// <summary>
        /// The CVs that an export writes are shown while the page is.
        /// </summary>
        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                base.IsLoaded = value;
                if (value)
                    ShowItems();
            }
        }
    }
}
