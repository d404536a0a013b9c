using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Sound
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoundslotPartPage : ContentPage
    {
        /// <summary>
        /// Builds the page from its compiled XAML, which sets its view model as binding context.
        /// </summary>
        public SoundslotPartPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model takes input while the page is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ((ViewModels.BaseViewModel)BindingContext).IsLoaded = true;
        }
    }
}
