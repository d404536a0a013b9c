/*
 * Code-behind that binds the page to a new MotorControlTheoryViewModel and shows a Reset item in
 * the shared toolbar while the page is visible. Clicking the item runs the view model's reset
 * command. OnAppearing adds the item and sets IsLoaded, while OnDisappearing only removes the
 * item.
 */
using PriteDor.ViewModels;
using PriteDor.ViewModels.Engine;
using System.Collections.Generic;
using System.Data.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Engine
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MotorControlTheoryPage : ContentPage
	{
		public MotorControlTheoryViewModel ViewModel { get; private set; }
		public ToolbarItem ToolbarItemReset { get; private set; }

		protected override void OnAppearing()
		{
			base.OnAppearing();
			var toolbarSingleton = ToolbarItemsViewModel.GetInstance();
			// The toolbar collection is shared, so this add must be matched by the Remove in
			// OnDisappearing, or the item would stay on the next page shown.
			toolbarSingleton.ToolbarItems.Add(ToolbarItemReset);

			ViewModel.IsLoaded = true;
		}

		protected override void OnDisappearing()
		{
			var toolbarSingleton = ToolbarItemsViewModel.GetInstance();
			toolbarSingleton.ToolbarItems.Remove(ToolbarItemReset);
			base.OnDisappearing();
		}

		public MotorControlTheoryPage()
		{
			InitializeComponent();

			BindingContext = ViewModel = new MotorControlTheoryViewModel();

			ToolbarItemReset = new ToolbarItem();
			ToolbarItemReset.SetBinding(MenuItem.TextProperty, "[Reset]");
			ToolbarItemReset.Priority = 1;
			ToolbarItemReset.Clicked += (sender1, e1) => { ViewModel.ResetCommand.Execute(this); };
		}
	}
}
