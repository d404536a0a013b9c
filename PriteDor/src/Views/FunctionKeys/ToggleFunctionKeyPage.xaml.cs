/*
 * Page for choosing one toggle function key from a list and moving on to the detail page of the
 * function. The constructor builds the view model and two toolbar items, Edit and Next, which
 * share its binding context. Edit is added on appearing only in Expert interface mode. Next is
 * present only while a toggle key is selected. Both items are removed when the page disappears.
 * Selecting a key marks it active, marks the other keys inactive and stores it in
 * ToggleFunctionKeysSelectedItem.
 */
using BrilaTor.Enums;
using BrilaTor.Models;
using PriteDor.Enums;
using PriteDor.Models;
using PriteDor.ViewModels;
using PriteDor.ViewModels.FunctionKeys;
using PriteDor.Views.Common;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.FunctionKeys
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ToggleFunctionKeyPage : ContentPage
	{
		public FunctionDetailViewModel ViewModel { get; private set; }

		protected override void OnAppearing()
		{
			base.OnAppearing();
			var toolbarSingleton = ToolbarItemsViewModel.GetInstance();
			// In every other interface mode the Edit item is left out of the toolbar.
			if (Datastore.ApplicationUserInterfaceMode == eUserInterfaceMode.Expert)
			{
				toolbarSingleton.ToolbarItems.Add(ToolbarItemEdit);
			}
			ViewModel.IsLoaded = true;
		}

		protected override void OnDisappearing()
		{
			var toolbarSingleton = ToolbarItemsViewModel.GetInstance();
			// Both items are removed whether or not they were added.
			toolbarSingleton.ToolbarItems.Remove(ToolbarItemEdit);
			toolbarSingleton.ToolbarItems.Remove(ToolbarItemNext);
			ViewModel.IsLoaded = false;
			base.OnDisappearing();
		}

		public ToolbarItem ToolbarItemNext { get; private set; }
		public ToolbarItem ToolbarItemEdit { get; private set; }

		private void ListViewPossibleFunctionKeys_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			var toolbarSingleton = ToolbarItemsViewModel.GetInstance();
			// The stored selection and the Next item are reset first. Without this, choosing a
			// second key would add Next twice, and a non-toggle item would leave a stale
			// selection.
			ViewModel.ToggleFunctionKeysSelectedItem = null;
			toolbarSingleton.ToolbarItems.Remove(ToolbarItemNext);

			if (e.SelectedItem is FunctionDetailViewModel.ToggleFunctionKeyItem)
			{
				foreach (var item in ViewModel.ToggleFunctionKeys)
				{
					if (item is FunctionDetailViewModel.ToggleFunctionKeyItem toggleItem)
					{
						// With three keys and the second selected, only the second ends with
						// IsActive true.
						toggleItem.IsActive = item == e.SelectedItem;
					}
				}

				ViewModel.ToggleFunctionKeysSelectedItem = e.SelectedItem as FunctionDetailViewModel.ToggleFunctionKeyItem;
				toolbarSingleton.ToolbarItems.Add(ToolbarItemNext);
			}
		}

		public ToggleFunctionKeyPage()
		{
			// The keys of the object whose menu is open.
			BindingContext = ViewModel = new FunctionDetailViewModel();
			InitializeComponent();
			
			ToolbarItemEdit = new ToolbarItem();
			ToolbarItemEdit.SetBinding(MenuItem.TextProperty, "[Edit]");
			ToolbarItemEdit.Priority = 1;
			// Edit runs the view model's toggle command with no parameter.
			ToolbarItemEdit.Clicked += (sender1, e1) => { ViewModel.ToggleFunctionKeyCommand.Execute(null); };

			ToolbarItemNext = new ToolbarItem();
			ToolbarItemNext.SetBinding(MenuItem.TextProperty, "[Next]");
			ToolbarItemNext.Priority = 1;
			// Next opens the detail page for the view model's Manager and Function, not for the
			// selected key directly.
			ToolbarItemNext.Clicked += async (sender1, e1) => { await Navigation.PushAsync(new FunctionDetailPage(ViewModel.Manager, ViewModel.Function)); };
			// The items show in the shared toolbar, away from the page: they keep its binding context.
			ToolbarItemEdit.BindingContext = ToolbarItemNext.BindingContext = ViewModel;
		}
	}
}
