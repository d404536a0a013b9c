namespace PriteDor.Views.Common
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.CodeDom.Compiler;
	using System.Threading.Tasks;
	using System.Xml.Linq;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation (Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	[XamlFilePath ("SettingsPage.xaml")]
	public partial class SettingsPage : global::Xamarin.Forms.ContentPage
	{
		public PriteDor.ViewModels.Common.SettingsViewModel ViewModel { get; private set; }
		public ToolbarItem ToolbarItemNext { get; private set; }
		
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.ContentPage page;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Application.Current.MainPage.Navigation.NavigationStack[0] == this)
            {
                ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(ToolbarItemNext);
            }

            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(ToolbarItemNext);
            base.OnDisappearing();
        }

        private void Page_SizeChanged(object sender, EventArgs e)
        {
            (Application.Current as App).OnWindowSizeChanged(Width, Height);
        }

        private void ToolbarItemNext_Clicked(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                var cancellationTokenSource = new System.Threading.CancellationTokenSource();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (await Application.Current.MainPage.DisplayAlert(
                        BrilaTor.Translation.Translation.GetTranslation("dialog.showSettingsOnNextStartTitle", false),
                        BrilaTor.Translation.Translation.GetTranslation("dialog.showSettingsOnNextStartQuestion", false),
                        BrilaTor.Translation.Translation.GetTranslation("dialog.yes", false),
                        BrilaTor.Translation.Translation.GetTranslation("dialog.no", false)))
                    {
                        Models.Datastore.ApplicationShowSettings = true;
                    }
                    else
                    {
                        Models.Datastore.ApplicationShowSettings = false;
                    }

                    cancellationTokenSource.Cancel();
                });

                System.Threading.WaitHandle.WaitAny(new System.Threading.WaitHandle[] { cancellationTokenSource.Token.WaitHandle });

                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage = new NavigationPage(new WelcomePage());
                });
            });
        }

        private void ToolbarItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsVisible)
            {
                ToolbarItems.Clear();
                foreach (ToolbarItem item in ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems)
                {
                    ToolbarItems.Add(item);
                }
            }
        }

		private void __InitComponentRuntime()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(SettingsPage));
			page = this.FindByName<global::Xamarin.Forms.ContentPage>("page");
		}
	}
}
