/*
 * Builds the tester page around the given object. A TesterViewModel gets that object along with
 * both toolbar flags. ThrottleToolbar.Create always makes track-power and detect items, and edit
 * and nem651 items only when called for.
 */
using PriteDor.ViewModels.Throttle;

namespace PriteDor.Views.Throttle
{
    public partial class TesterPage
    {
        public TesterPage(object currentObject, bool withToolbarRefresh, bool withToolbarEdit)
        {
            InitializeComponent();
            BindingContext = ViewModel = new TesterViewModel(currentObject, withToolbarRefresh, withToolbarEdit);
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ToolbarItemTrackPowerState = ThrottleToolbar.Create("trackPower", ToolbarItemTrackPowerState_Clicked);
            ToolbarItemDetect = ThrottleToolbar.Create("detect", ToolbarItemDetect_Clicked);
            // withToolbarRefresh reaches only the view model; no refresh item is made here.
            if (withToolbarEdit)
                ToolbarItemEdit = ThrottleToolbar.Create("edit", ToolbarItemEdit_Clicked);
            // HasTester is read once, at construction.
            if (ViewModel.HasTester)
                ToolbarItemNem651PowerState = ThrottleToolbar.Create("nem651", ToolbarItemNem651PowerState_Clicked);
        }
    }
}
