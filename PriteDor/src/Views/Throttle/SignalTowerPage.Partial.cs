/*
 * Builds the signal tower page: a new SignalTowerViewModel's property changes go to
 * ViewModel_PropertyChanged, and ThrottleToolbar.Create makes add and track-power items.
 */
using PriteDor.ViewModels.Throttle;

namespace PriteDor.Views.Throttle
{
    public partial class SignalTowerPage
    {
        public SignalTowerPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new SignalTowerViewModel();
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ToolbarItemAddAccessory = ThrottleToolbar.Create("add", ToolbarItemAdd_Clicked);
            ToolbarItemTrackPowerState = ThrottleToolbar.Create("trackPower", ToolbarItemTrackPowerState_Clicked);
        }
    }
}
