using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using Xamarin.Forms;

namespace PriteDor.ViewModels.CV
{
    /// <summary>
    /// A project's CVs as its decoder class lays them out (page, bank, index); reading takes them
    /// from the decoder's station again, writing writes those not written yet.
    /// </summary>
    public class ProjectConfigurationVariablesViewModel : ConfigurationVariablesViewModel
    {
        public ProjectConfigurationVariablesViewModel() : base(MasterViewModel.OpenObject)
        {
            Title = Translation.GetTranslation("menu.projectConfigurationVariables");
            LoadItemsCommand = new Command(() => ShowItems());
            ReadCVsCommand = new Command(async () =>
            {
                foreach (var cv in Decoder.GetConfigurationVariables())
                    await Decoder.ReadConfigurationVariable(cv.Page, cv.Bank, cv.Index);
                ShowItems();
            });
            WriteCVsCommand = new Command(async () =>
            {
                await ((IDecoder)CurrentObject).OnStoreChangesCommand();
                ShowItems();
            });
        }

        public ICommand LoadItemsCommand { get; }

        public ICommand ReadCVsCommand { get; }

        public ICommand WriteCVsCommand { get; }
    }
}
