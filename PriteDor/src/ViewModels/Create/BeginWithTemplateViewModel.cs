using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Models.DataStore;
using BrilaTor.Translation;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Create
{
    /// <summary>
    /// A new project of a decoder model: the product database's rows of that model are the
    /// templates; choosing one starts a project for its plug and opens it.
    /// </summary>
    public class BeginWithTemplateViewModel : BaseViewModel
    {
        /// <summary>
        /// For each model that a new-project tile opens: its rows in the product database, and the
        /// project's decoder type that ProjectFile.InitDecoder reads for them.
        /// </summary>
        private static readonly Dictionary<eDecoderModel, (Func<DecoderModel, bool> IsOfModel, eDecoderModel DecoderType)> Tiles = new Dictionary<eDecoderModel, (Func<DecoderModel, bool>, eDecoderModel)>
        {
            [eDecoderModel.SolderaSmartDecoder4_1S] = (row => row.Class.StartsWith("IntelliDrive2") && row.HasFeatureSolderaSound, eDecoderModel.SolderaSmartDecoderMinimum_4_1_Sound),
            [eDecoderModel.SolderaSmartDecoder4_1] = (row => row.Class.StartsWith("IntelliDrive2") && !row.HasFeatureSolderaSound, eDecoderModel.SolderaSmartDecoder4_1),
            [eDecoderModel.SolderaSmartDecoder4_0] = (row => row.Class == "FunctionDecoder", eDecoderModel.SolderaFunctionDecoder46212),
        };

        public BeginWithTemplateViewModel(eDecoderModel decoderModel)
        {
            DecoderModel = decoderModel;
            Title = Translation.GetTranslation("title.newProject");
            LoadTemplatesCommand = new Command(async () =>
            {
                var rows = await BrilaTor.Models.DataStore.DecoderModel.GetDecoderModels();
                Templates.Clear();
                foreach (var row in rows.Where(row => Tiles.TryGetValue(DecoderModel, out var tile) && tile.IsOfModel(row)))
                    Templates.Add(new TemplateViewModel(row));
            });
            CreateProjectCommand = new Command<TemplateViewModel>(template => OpenProject(CreateProject(template.DecoderModel)));
        }

        public eDecoderModel DecoderModel { get; }

        public ObservableCollection<TemplateViewModel> Templates { get; } = new ObservableCollection<TemplateViewModel>();

        public ICommand LoadTemplatesCommand { get; }

        public ICommand CreateProjectCommand { get; }

        /// <summary>
        /// A new, unsaved project of this model for the row's plug.
        /// </summary>
        public ProjectFile CreateProject(DecoderModel row)
        {
            var file = new LocomotiveProgrammingFile { DecoderType = Tiles.TryGetValue(DecoderModel, out var tile) ? tile.DecoderType : DecoderModel, ConnectorPlug = int.TryParse(row.Socket, out int socket) ? (eConnectorPlug)socket : eConnectorPlug.Unknown };
            return new ProjectFile(file) { FileSaveState = false };
        }

        /// <summary>
        /// Opens the project's MainPage, as WelcomePage opens a project read from a file.
        /// </summary>
        private async void OpenProject(ProjectFile project)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new Views.MainPage(project));
        }

        public class TemplateViewModel
        {
            public TemplateViewModel(DecoderModel decoderModel)
            {
                DecoderModel = decoderModel;
            }

            public DecoderModel DecoderModel { get; }

            public string Title => DecoderModel.Name;
        }
    }
}
