using System.Windows.Input;
using BrilaTor.Enums;
using BrilaTor.Translation;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Create
{
    /// <summary>
    /// A new project of a decoder model without a template: going on creates the empty project
    /// and opens it.
    /// </summary>
    public class BeginWithoutTemplateViewModel : BaseViewModel
    {
        public BeginWithoutTemplateViewModel(eDecoderModel decoderModel)
        {
            DecoderModel = decoderModel;
            Title = Translation.GetTranslation("title.newProject");
            GoToMainFormCommand = new Command(() => OpenProject(new ProjectFile(DecoderModel)));
        }

        public eDecoderModel DecoderModel { get; }

        public ICommand GoToMainFormCommand { get; }

        /// <summary>
        /// Opens the project's MainPage, as WelcomePage opens a project read from a file.
        /// </summary>
        private async void OpenProject(ProjectFile project)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new Views.MainPage(project));
        }
    }
}
