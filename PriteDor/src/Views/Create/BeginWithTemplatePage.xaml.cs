/*
 * Connects the template list to its view model. The model is bound before the XAML loads, the
 * templates reload every time the page appears, and a tapped template goes to
 * CreateProjectCommand.
 */
using BrilaTor.Enums;
using PriteDor.ViewModels.Create;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Create
{
    /// <summary>
    /// A new project from a template: the product database's rows of the decoder model; choosing
    /// one starts the project and opens it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeginWithTemplatePage : ContentPage
    {
        public BeginWithTemplateViewModel ViewModel { get; }

        public BeginWithTemplatePage(eDecoderModel decoderModel)
        {
            BindingContext = ViewModel = new BeginWithTemplateViewModel(decoderModel);
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.IsLoaded = true;
            ViewModel.LoadTemplatesCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }

        private void Templates_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Resetting the selection raises ItemSelected again with null, which this type test
            // skips. It also lets the same row be tapped again.
            if (e.SelectedItem is BeginWithTemplateViewModel.TemplateViewModel template)
            {
                ((ListView)sender).SelectedItem = null;
                ViewModel.CreateProjectCommand.Execute(template);
            }
        }
    }
}
