/*
 * Ties the embedded XAML resource to the page type; InitializeComponent loads that XAML at run
 * time through __InitComponentRuntime.
 */
[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.Information.CommandStationCurrentStatePage.xaml", "src/Views/Information/CommandStationCurrentStatePage.xaml", typeof(PriteDor.Views.Information.CommandStationCurrentStatePage))]

namespace PriteDor.Views.Information
{
    public partial class CommandStationCurrentStatePage
    {
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
