/*
 * Builds the analog throttle page: property changes of a new ThrottleAnalogViewModel go to
 * ViewModel_PropertyChanged. An analog-track power item is always made, and a nem651 item only
 * when HasTester is true at construction.
 */
using PriteDor.ViewModels.Throttle;

namespace PriteDor.Views.Throttle
{
    public partial class ThrottleAnalogPage
    {
        public ThrottleAnalogPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new ThrottleAnalogViewModel();
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ToolbarItemTrackPowerState = ThrottleToolbar.Create("analogTrack", ToggleAnalogTrackPowerState);
            if (ViewModel.HasTester)
                ToolbarItemNem651PowerState = ThrottleToolbar.Create("nem651", ToggleNem651TesterPowerState);
        }
    }
}
