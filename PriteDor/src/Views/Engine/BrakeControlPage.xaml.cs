/*
 * Code-behind for a brake control page that binds to a view model, shows a Reset item in a shared
 * toolbar while visible and keeps a speed slider in step with the model. The constructor creates
 * the view model with EToolbar.Single, subscribes to its change events and builds the Reset item.
 * OnAppearing adds the item and raises IsLoaded, and OnDisappearing undoes both.
 */
using BrilaTor.Enums;
using BrilaTor.Models;
using PriteDor.Enums;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Engine;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Engine
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BrakeControlPage : ContentPage
	{
		public BrakeControlViewModel ViewModel { get; private set; }
		public ToolbarItem ToolbarItemReset { get; private set; }

		protected override void OnAppearing()
		{
			base.OnAppearing();
			var toolbarSingleton = ToolbarItemsViewModel.GetInstance();
			toolbarSingleton.ToolbarItems.Add(ToolbarItemReset);

			ViewModel.IsLoaded = true;
		}

		protected override void OnDisappearing()
		{
			var toolbarSingleton = ToolbarItemsViewModel.GetInstance();
			toolbarSingleton.ToolbarItems.Remove(ToolbarItemReset);
			ViewModel.IsLoaded = false;
			base.OnDisappearing();
		}

		public BrakeControlPage()
		{
			InitializeComponent();

			BindingContext = ViewModel = new BrakeControlViewModel(EToolbar.Single);
			ViewModel.PropertyChanged += ViewModel_PropertyChanged;

			ToolbarItemReset = new ToolbarItem();
			// The item's text comes from the indexer key Reset, resolved against whatever binding
			// context the item receives.
			ToolbarItemReset.SetBinding(MenuItem.TextProperty, "[Reset]");
			ToolbarItemReset.Priority = 1;
			// A click runs the view model's reset command with the page as its parameter.
			ToolbarItemReset.Clicked += (sender1, e1) => { ViewModel.ResetCommand.Execute(this); };
		}

		private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "CurrentCarSpeed":
					{
						// Writing only when the values differ keeps the slider from being set to
						// the value it already holds.
						if (SliderCurrentCarSpeed.Value != ViewModel.CurrentCarSpeed)
						{
							SliderCurrentCarSpeed.Value = ViewModel.CurrentCarSpeed;
						}
					}
					break;
			}
		}
	}
}
