/*
 * Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage(object parameter)
        {
            // Builds the XAML controls; run before touching named elements.
            InitializeComponent();
        }
    }
}
