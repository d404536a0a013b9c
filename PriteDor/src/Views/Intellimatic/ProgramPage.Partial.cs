/*
 * Ties the embedded XAML resource to ProgramPage, whose InitializeComponent loads it at run time.
 */
[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.Intellimatic.ProgramPage.xaml", "src/Views/Intellimatic/ProgramPage.xaml", typeof(PriteDor.Views.Intellimatic.ProgramPage))]

namespace PriteDor.Views.Intellimatic
{
    public partial class ProgramPage
    {
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
