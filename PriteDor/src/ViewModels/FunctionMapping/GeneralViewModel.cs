/*
 * Lists the function mappings behind IFunctionMappings as detail view models. Refresh rebuilds the
 * list on construction, on each load, after converting and after adding. Adding asks the mappings
 * for a new entry and shows an alert when none comes back; otherwise it pushes the key selection
 * page, which leads on to the outputs page. Choosing a listed mapping pushes its detail page.
 * Navigation and Alert are static and internal so the select pages use the same main-page
 * navigation stack and dialogs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using PriteDor.Views.FunctionMapping;
using Xamarin.Forms;

namespace PriteDor.ViewModels.FunctionMapping
{
    /// <summary>
    /// FunctionMappingGeneralPage: the mappings of the decoder or project. A new mapping gets its
    /// keys and then its outputs on the select pages; a chosen one opens its detail page.
    /// </summary>
    public class GeneralViewModel : BaseViewModel
    {
        private readonly IFunctionMappings functionMappings;
        private List<MappingDetailViewModel> mappings;

        public GeneralViewModel(IFunctionMappings functionMappings)
        {
            this.functionMappings = functionMappings;
            Title = Translation.GetTranslation("menu.functionMapping");
            AddMappingCommand = new Command(async () => await AddMapping());
            ConvertCommand = new Command(async () =>
            {
                // The list is rebuilt only after the conversion has finished, since the conversion
                // can change both the mappings and CanConvert.
                await functionMappings.ConvertSimpleMappingToComplexMapping();
                Refresh();
            });
            Refresh();
        }

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                // Every set to true rebuilds the list, even when already loaded, so mappings added
                // or removed on pushed pages show up when the page comes back.
                if (value)
                    Refresh();
                base.IsLoaded = value;
            }
        }

        public List<MappingDetailViewModel> FunctionMappings
        {
            get => mappings;
            private set => SetProperty(ref mappings, value);
        }

        /// <summary>
        /// Choosing a mapping opens its detail page.
        /// </summary>
        public MappingDetailViewModel SelectedMapping
        {
            // Always reads null, so the list keeps no lasting selection and tapping the same
            // mapping again still reaches the setter.
            get => null;
            set
            {
                if (value != null)
                    Navigation.PushAsync(new MappingDetailPage(value));
                // Raised after every set so a bound list reads the null getter and clears its
                // highlight.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A decoder that keeps the simple mapping takes new mappings once it uses the complex one.
        /// </summary>
        public bool CanConvert => functionMappings.IsComplexMappingSupported && !functionMappings.IsComplexMappingEnabled;

        public ICommand AddMappingCommand { get; }

        public ICommand ConvertCommand { get; }

        internal static INavigation Navigation => Application.Current.MainPage.Navigation;

        internal static Task Alert(string name)
        {
            // Title and message keys are built from name, e.g. "functionMappingFull" gives
            // dialog.functionMappingFullTitle and dialog.functionMappingFullMessage.
            return Application.Current.MainPage.DisplayAlert(Translation.GetTranslation($"dialog.{name}Title"), Translation.GetTranslation($"dialog.{name}Message"), Translation.GetTranslation("dialog.ok"));
        }

        private void Refresh()
        {
            // Wraps each mapping in a new detail view model and replaces the whole list, so one
            // property change reaches the view; CanConvert is raised here because every refresh
            // may follow a state change.
            FunctionMappings = functionMappings.GetFunctionMappings().Select(mapping => new MappingDetailViewModel(functionMappings, mapping)).ToList();
            OnPropertyChanged(nameof(CanConvert));
        }

        private async Task AddMapping()
        {
            var mapping = functionMappings.AddFunctionMapping();
            // A null result creates nothing; the functionMappingFull alert is shown and no select
            // page is pushed.
            if (mapping == null)
            {
                await Alert("functionMappingFull");
                return;
            }
            // Refreshed before pushing, so the new mapping is already listed when the select pages
            // pop back.
            Refresh();
            await Navigation.PushAsync(new SelectFunctionKeysPage(new SelectFunctionKeysViewModel(functionMappings, mapping)));
        }
    }
}
