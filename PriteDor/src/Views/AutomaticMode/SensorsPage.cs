/*
 * Creates the sensors page's view model and its track-power toolbar item. The item's click and the
 * view model's property changes are wired to the page's handlers.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.AutomaticMode;
using Xamarin.Forms;

// The page's generated code is in SensorsPage.xaml.cs: its XAML is loaded by this id.
[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.AutomaticMode.SensorsPage.xaml", "src/Views/AutomaticMode/SensorsPage.xaml", typeof(PriteDor.Views.AutomaticMode.SensorsPage))]

namespace PriteDor.Views.AutomaticMode
{
    public partial class SensorsPage
    {
        public SensorsPage()
        {
            InitializeComponent();
            // ViewModel is both the binding context and the object whose changes the page follows.
            BindingContext = ViewModel = new SensorsViewModel();
            ToolbarItemTrackPowerState = new ToolbarItem { Text = Translation.GetTranslation("toolbar.trackPower") };
            ToolbarItemTrackPowerState.Clicked += ToolbarItemTrackPowerState_Activated;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }
    }
}
