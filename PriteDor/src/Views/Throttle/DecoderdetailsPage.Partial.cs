/*
 * Builds the decoder details page: a new DecoderdetailsViewModel becomes the binding context, and
 * ThrottleToolbar.Create makes read, edit, refresh, copy and update items, each from a key and the
 * click handler it gets.
 */
using PriteDor.ViewModels.Throttle;

namespace PriteDor.Views.Throttle
{
    public partial class DecoderdetailsPage
    {
        public DecoderdetailsPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new DecoderdetailsViewModel();
            ToolbarItemRead = ThrottleToolbar.Create("read", ToolbarItemRead_Clicked);
            ToolbarItemEdit = ThrottleToolbar.Create("edit", ToolbarItemEdit_Clicked);
            ToolbarItemRefresh = ThrottleToolbar.Create("refresh", ToolbarItemRefresh_Clicked);
            ToolbarItemCopy = ThrottleToolbar.Create("copy", ToolbarItemCopy_Clicked);
            ToolbarItemUpdate = ThrottleToolbar.Create("update", ToolbarItemUpdate_Clicked);
        }
    }
}
