/*
 * Builds a 21 by 21 grid of labels whose background colours bind to Field properties on an
 * EasterEggViewModel, which is also the page's binding context. The view model's IsLoaded flag is
 * set while the page is on screen and cleared when it leaves.
 */
using PriteDor.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EasterEggPage : ContentPage
    {
        public EasterEggViewModel ViewModel { get; private set; }

        public EasterEggPage()
        {
            BindingContext = ViewModel = new EasterEggViewModel();

            InitializeComponent();

            // Label Matrix
            for (int i = 0; i < 21; i++)
            {
                for (int j = 0; j < 21; j++)
                {

                    var label = new Label();
                    label.HorizontalOptions = LayoutOptions.Fill;
                    label.VerticalOptions = LayoutOptions.Fill;

                    // Labels added in code share the page's view model as context for their
                    // bindings.
                    label.BindingContext = this.BindingContext;
                    label.Margin = new Thickness(0);

                    // Column i gives a letter from A to U and row j a number from 0 to 20, so i =
                    // 2 and j = 10 bind to "FieldC10", and that label is placed at column 2, row
                    // 10.
                    label.SetBinding(BackgroundColorProperty, string.Format("Field{0}{1}", (char)('A' + i), j));
                    GameGrid.Children.Add(label, i, j);
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }
    }
}
