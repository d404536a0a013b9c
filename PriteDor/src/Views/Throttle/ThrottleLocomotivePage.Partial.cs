/*
 * Builds the locomotive throttle page around the given object: a ThrottleLocomotiveViewModel gets
 * it with both toolbar flags. ThrottleToolbar.Create makes track-power, edit, detect and refresh
 * items, plus a nem651 item when HasTester is true at construction.
 */
using PriteDor.ViewModels.Throttle;

namespace PriteDor.Views.Throttle
{
    public partial class ThrottleLocomotivePage
    {
        public ThrottleLocomotivePage(object currentObject, bool withToolbarRefresh, bool withToolbarEdit)
        {
            InitializeComponent();
            BindingContext = ViewModel = new ThrottleLocomotiveViewModel(currentObject, withToolbarRefresh, withToolbarEdit);
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ToolbarItemTrackPowerState = ThrottleToolbar.Create("trackPower", ToggleTrackPower_Clicked);
            // Edit and refresh items are made whatever withToolbarEdit and withToolbarRefresh say;
            // the flags only reach the view model.
            ToolbarItemEdit = ThrottleToolbar.Create("edit", ToolbarItemEdit_Clicked);
            ToolbarItemDetect = ThrottleToolbar.Create("detect", ToolbarItemDetect_Clicked);
            ToolbarItemRefresh = ThrottleToolbar.Create("refresh", ToolbarItemRefresh_Clicked);
            if (ViewModel.HasTester)
                ToolbarItemNem651PowerState = ThrottleToolbar.Create("nem651", ToggleNem651TesterPowerState);
        }
    }
}
