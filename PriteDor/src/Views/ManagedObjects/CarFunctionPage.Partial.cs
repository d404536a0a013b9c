/*
 * Ties the embedded XAML resource to CarFunctionPage, whose InitializeComponent loads it at run
 * time.
 */
[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.ManagedObjects.CarFunctionPage.xaml", "src/Views/ManagedObjects/CarFunctionPage.xaml", typeof(PriteDor.Views.ManagedObjects.CarFunctionPage))]

namespace PriteDor.Views.ManagedObjects
{
    public partial class CarFunctionPage
    {
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
