using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using Xamarin.Forms;

namespace PriteDor.ViewModels.CV
{
    /// <summary>
    /// The CVs whose value is not the one read from the decoder; those marked "*" are not written
    /// yet, and storing writes them.
    /// </summary>
    public class ChangedConfigurationVariablesViewModel : ConfigurationVariablesViewModel
    {
        public ChangedConfigurationVariablesViewModel(IConfigurationVariables currentObject) : base(currentObject)
        {
            Title = Translation.GetTranslation("menu.changedConfigurationVariables");
            LoadItemsCommand = new Command(() => ShowItems(true));
            StoreCommand = new Command(async () =>
            {
                // A decoder being edited also notes that its changes are stored.
                if (CurrentObject is IDecoder decoder)
                    await decoder.OnStoreChangesCommand();
                else
                    await Decoder.WriteChangedConfigurationVariables();
                ShowItems(true);
            });
        }

        public ICommand LoadItemsCommand { get; }

        public ICommand StoreCommand { get; }
    }
}
