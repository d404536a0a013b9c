/*
 * Builds the simulation screen for an ISimulation object. The constructor wraps the object in a
 * SimulationViewModel and uses it as the binding context. Each time the page appears, it rebuilds
 * three containers from the view model's collections. WrapLayoutFunctions gets the function views,
 * WrapLayoutConnectors gets a speed tile followed by one tile per connector, and LocInfo stacks
 * background layers, a main image and the equipment images in one cell. IsLoaded is set to true
 * once building ends and back to false when the page disappears.
 */
using BrilaTor.Translation;
using Xamarin.Forms;
using PriteDor.Controls;
using PriteDor.Interfaces.Project;
using PriteDor.Layouts;
using PriteDor.ViewModels.Throttle;

namespace PriteDor.Views.Throttle
{
	public partial class SimulationPage : ContentPage
	{
		public SimulationViewModel ViewModel { get; set; }
		
		public SimulationPage(ISimulation currentObject)
		{
			// The binding context is set before InitializeComponent, so bindings created from the
			// markup find the view model as soon as they exist.
			BindingContext = ViewModel = new SimulationViewModel(currentObject);
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// OnAppearing runs every time the page is shown, so all three containers are emptied
			// first; without this, every tile would be added again on each return to the page.
			WrapLayoutFunctions.Children.Clear();
			WrapLayoutConnectors.Children.Clear();
			LocInfo.Children.Clear();

			//Loco beállítási mezők hozzáadása
			foreach (var func in ViewModel.Functions)
			{
				// The function entries are views already and are added directly, so the same
				// instances from the view model are placed again on each appearance.
				WrapLayoutFunctions.Children.Add(func);
			}

			#region Chart
			//Sebesség animáció
			var grid = new Grid()
			{
				BackgroundColor = (Color)Application.Current.Resources["ButtonDark"],
				WidthRequest = 75,
				HeightRequest = 75,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			//Sebesség
			grid.Children.Add(new BoxView()
			{
				BackgroundColor = (Color)Application.Current.Resources["LabelInactive"],
				WidthRequest = 75,
				VerticalOptions = LayoutOptions.EndAndExpand
			}, 0, 0);
			// Children[Count - 1] is the BoxView just added. It inherits the page's binding
			// context, and with EndAndExpand it grows upward from the bottom. A SpeedIsProcess of
			// 37.5 fills half of the 75-high tile.
			grid.Children[grid.Children.Count - 1].SetBinding(HeightRequestProperty,"SpeedIsProcess");
			//Beállítom a jelenlegi sebesség ikonját
			grid.Children.Add(new Image()
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
			}, 0, 0);
			grid.Children[grid.Children.Count - 1].SetBinding(Image.SourceProperty, "CurrentSpeedIcon");

			grid.Children.Add(new Label()
			{
				FontSize = 10,
				FontAttributes = FontAttributes.Bold,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = 1,
				LineBreakMode = LineBreakMode.TailTruncation,
				Text = Translation.GetTranslation("label.testEngine"),
			}, 0, 0);

			// The top margin of 43 puts this text in the lower part of the 75-high tile, below the
			// centred icon.
			grid.Children.Add(new Label()
			{
				FontSize = 10,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Text = "0/s",
				Margin = new Thickness(2,43,2,2)
			}, 0, 0);
			// After both labels are added, Count - 2 is the title label and Count - 1 is the speed
			// label, so these two Add calls must stay in this order.
			grid.Children[grid.Children.Count - 2].SetBinding(Label.TextColorProperty,"CurrentSpeedTopTextColor");
			grid.Children[grid.Children.Count - 1].SetBinding(Label.TextColorProperty, "CurrentSpeedBottomTextColor");
			grid.Children[grid.Children.Count - 1].SetBinding(Label.TextProperty,"CurrentSpeedRpm");

			var chartFrame = new Frame()
			{
				WidthRequest = 75,
				HeightRequest = 75,
				Padding = 0,
				Margin = 10,
				Content = grid
			};
			// The speed tile is added before the loop, so it always comes first among the
			// connector tiles.
			WrapLayoutConnectors.Children.Add(chartFrame);

			#endregion

			foreach (var item in ViewModel.Connectors)
			{
				// Every element of a connector tile gets the connector item as its BindingContext,
				// so Image, PwmText, TextColor and BackgroundColor are read from that item and not
				// from the page view model.
				var connectorImg = new Image()
				{
					BindingContext = item,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
				};
				connectorImg.SetBinding(Image.SourceProperty,"Image");

				var connector = new Grid()
				{
					WidthRequest = 75,
					BindingContext = item,
					HeightRequest = 75,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				connector.Children.Add(connectorImg, 0, 0);

				connector.Children.Add(new Label()
				{
					FontSize = 10,
					BindingContext = item,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(2, 43, 2, 2)
				}, 0, 0);
				connector.Children[connector.Children.Count - 1].SetBinding(Label.TextColorProperty, "TextColor");
				connector.Children[connector.Children.Count - 1].SetBinding(Label.TextProperty, "PwmText");

				// The title is copied from item.Title once and is not bound, so a later change
				// shows only after the page is rebuilt.
				connector.Children.Add(new Label()
				{
					FontSize = 10,
					BindingContext = item,
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Start,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Text = item.Title,
					Margin = 1,
					LineBreakMode = LineBreakMode.TailTruncation
				}, 0, 0);
				connector.Children[connector.Children.Count - 1].SetBinding(Label.TextColorProperty, "TextColor");

				connector.SetBinding(BackgroundColorProperty, "BackgroundColor");

				var frame = new Frame()
				{
					WidthRequest = 75,
					HeightRequest = 75,
					Padding = 0,
					Margin = 10,
					Content = connector
				};

				WrapLayoutConnectors.Children.Add(frame);
			}

			#region Loc information
			// All LocInfo children share cell 0,0. The margins of -10 and -5 let these two
			// coloured layers extend past the cell, giving a dark outer frame and a light inner
			// frame behind the images.
			LocInfo.Children.Add(new Label()
			{
				Margin = new Thickness(-10),
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				BackgroundColor = (Color)Application.Current.Resources["ButtonDark"]
			},0,0);

			LocInfo.Children.Add(new Label()
			{
				Margin = new Thickness(-5),
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				BackgroundColor = Color.WhiteSmoke,
			}, 0, 0);
			// ImagePath here is read from the page's view model, because that is the
			// BindingContext handed over.
			var mainimg = new Image()
			{
				BindingContext = BindingContext,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
			mainimg.SetBinding(Image.SourceProperty, "ImagePath");
			LocInfo.Children.Add(mainimg, 0, 0);

			// Equipment images are added after the main image, so they are drawn over it, and
			// their bound Opacity sets how visible each overlay is.
			foreach (var item in ViewModel.Equipments)
			{
				var img = new Image
				{
					BindingContext = item,
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,

				};
				img.SetBinding(Image.SourceProperty, "ImagePath");
				img.SetBinding(Image.OpacityProperty, "Opacity");
				LocInfo.Children.Add(img, 0, 0);
			}
			#endregion

			// IsLoaded is set only after every tile and image has been added.
			ViewModel.IsLoaded = true;
		}

		protected override void OnDisappearing()
		{
			// IsLoaded is cleared before the base handler runs.
			ViewModel.IsLoaded = false;
			base.OnDisappearing();
		}
	}
}
