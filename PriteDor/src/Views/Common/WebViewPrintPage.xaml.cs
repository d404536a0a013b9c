/*
 * Shows a print document's HTML in the web view and offers a print toolbar item. The page follows
 * the shared toolbar list through ToolbarItems_CollectionChanged.
 */
using Xamarin.Forms;

[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.Common.WebViewPrintPage.xaml", "src/Views/Common/WebViewPrintPage.xaml", typeof(PriteDor.Views.Common.WebViewPrintPage))]

namespace PriteDor.Views.Common
{
    public partial class WebViewPrintPage
    {
        /// <summary>
        /// Shows the document's page in the web view, with Print.
        /// </summary>
        public WebViewPrintPage(Interfaces.Common.IPrintDocumentWebView viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel;
            // The HTML is read only once here, so later changes to viewModel.Html do not reach the
            // web view.
            WebView.Source = new HtmlWebViewSource { Html = viewModel.Html };
            ToolbarItemPrint = new ToolbarItem { Text = BrilaTor.Translation.Translation.GetTranslation("toolbar.print") };
            ToolbarItemPrint.Clicked += ToolbarItemPrint_Clicked;
            ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems.CollectionChanged += ToolbarItems_CollectionChanged;
        }

        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
