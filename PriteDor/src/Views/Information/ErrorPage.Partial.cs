/*
 * Builds the error page: a new ErrorLogViewModel becomes the binding context, and a translated
 * toolbar item for clearing the error log is wired to its click handler.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.Information;
using Xamarin.Forms;

namespace PriteDor.Views.Information
{
    public partial class ErrorPage
    {
        public ErrorPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new ErrorLogViewModel();
            ToolbarItemResetErrorLog = new ToolbarItem { Text = Translation.GetTranslation("toolbar.clearErrorLog") };
            ToolbarItemResetErrorLog.Clicked += ToolbarItemResetErrorLog_Clicked;
        }
    }
}
