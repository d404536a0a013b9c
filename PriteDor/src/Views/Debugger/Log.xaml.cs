/*
 * Hosts the debugger log page, whose content comes wholly from its XAML; appearing adds nothing to
 * the base behaviour.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Debugger
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Log : ContentPage
    {
        public Log()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
