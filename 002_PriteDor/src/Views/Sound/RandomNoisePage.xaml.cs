using PriteDor.Helper;
using PriteDor.Models.Sound;

using System.Windows.Threading;
using System.Xml.XPath;
using System.Xml.Xsl;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Sound
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RandomNoisePage : ContentPage
    {
        /// <summary>
        /// Builds the page from its compiled XAML; no binding context is set here, so bindings
        /// resolve against whatever context is inherited.
        /// </summary>
        public RandomNoisePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds nothing to the base behaviour; kept as the hook for work that must run each time
        /// the page is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
