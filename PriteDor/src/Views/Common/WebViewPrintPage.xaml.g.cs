namespace PriteDor.Views.Common
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.CodeDom.Compiler;
	using System.Xml.Linq;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation (Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	[XamlFilePath ("WebViewPrintPage.xaml")]
	public partial class WebViewPrintPage : global::Xamarin.Forms.ContentPage
	{
		public Interfaces.Common.IPrintDocumentWebView ViewModel { get; }

		public ToolbarItem ToolbarItemPrint { get; private set; }
		
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.ContentPage page;

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::PriteDor.Controls.WebViewControl WebView;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(ToolbarItemPrint);

            Device.BeginInvokeOnMainThread(() =>
            {
                BrilaTor.Models.App.OnRemoveHud(this, new EventArgs());
            });
        }

        protected override void OnDisappearing()
        {
            ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(ToolbarItemPrint);
            base.OnDisappearing();
        }

        private async void ToolbarItemPrint_Clicked(object sender, EventArgs e)
        {
            Interfaces.Common.IPrint code = DependencyService.Get<Interfaces.Common.IPrint>();
            if (code != null)
            {
                await code.PrintWebView(WebView);
            }
        }

        private void ToolbarItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsVisible)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ToolbarItems.Clear();
                    foreach (ToolbarItem item in ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems)
                    {
                        ToolbarItems.Add(item);
                    }
                });
            }
        }

		private void __InitComponentRuntime()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(WebViewPrintPage));
			page = this.FindByName<global::Xamarin.Forms.ContentPage>("page");
			WebView = this.FindByName<global::PriteDor.Controls.WebViewControl>("WebView");
		}
	}
}
