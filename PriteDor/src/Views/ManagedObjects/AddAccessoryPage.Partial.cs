/*
 * Builds the add-accessory page: a new AddAccessoryViewModel becomes the binding context, a
 * translated next item gets its handler, and SharedToolbar.Show is called once that item exists.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.Views.ManagedObjects
{
    public partial class AddAccessoryPage
    {
        public AddAccessoryPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new AddAccessoryViewModel();
            ToolbarItemNext = new ToolbarItem { Text = Translation.GetTranslation("toolbar.next") };
            ToolbarItemNext.Clicked += ToolbarItemNext_Clicked;
            SharedToolbar.Show(this);
        }
    }
}
