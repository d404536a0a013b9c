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
    public partial class SoundslotPartPage : ContentPage
    {
        /// <summary>
        /// Builds the page from its compiled XAML; no view model is created here, so the binding
        /// context comes from the parent.
        /// </summary>
        public SoundslotPartPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only forwards to the base class; any per-show setup belongs after the base call.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
