/*
 * Registers the popup page's XAML by resource id; InitializeComponent loads it through
 * __InitComponentRuntime.
 */
[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.Common.TextPopupPage.xaml", "src/Views/Common/TextPopupPage.xaml", typeof(PriteDor.Views.Common.TextPopupPage))]

namespace PriteDor.Views.Common
{
    public partial class TextPopupPage
    {
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
