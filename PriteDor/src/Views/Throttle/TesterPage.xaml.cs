/*
 * Drives a tester command station from one page, using the page's ViewModel and a shared toolbar
 * collection. OnAppearing adds the NEM651 and track-power toolbar items, subscribes to the
 * station's short-circuit event and marks the ViewModel loaded; OnDisappearing undoes all three.
 * Property changes from the ViewModel swap toolbar icons and items and, when the car changes,
 * rebuild the function, connector and picture tiles in InitCar. The slider, direction button and
 * toolbar handlers write speed, direction and power back to the car, the station or ViewModel
 * commands.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Models.Cars;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Throttle;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Throttle
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TesterPage : ContentPage
    {
        /// <summary>
        /// The four toolbar items can each be null; every add or icon update checks for null first,
        /// so a page without an item simply never shows it.
        /// </summary>
        public ToolbarItem ToolbarItemTrackPowerState;
        public ToolbarItem ToolbarItemDetect;
        public ToolbarItem ToolbarItemEdit;
        public ToolbarItem ToolbarItemNem651PowerState;

        public TesterViewModel ViewModel { get; }
        public TesterPage(object currentObject) : this(currentObject, true, true) { }


        /// <summary>
        /// Toolbar items go into a collection shared by all pages, so each page adds its own here
        /// and removes them again in OnDisappearing.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Init Toolbaritems
            ToolbarItemsViewModel toolbarItems = ToolbarItemsViewModel.GetInstance();
            // Only the NEM651 and track-power items are added on appearing; Detect and Edit are
            // added later, when CarAddressHasChanged is reported.
            if (ToolbarItemNem651PowerState != null)
            {
                // Show NEM651_POWER_STATE ToolbarItem
                toolbarItems.ToolbarItems.Add(ToolbarItemNem651PowerState);
            }
            if (ToolbarItemTrackPowerState != null)
            {
                // Show TRACK_POWER_STATE ToolbarItem
                toolbarItems.ToolbarItems.Add(ToolbarItemTrackPowerState);
            }

            (ViewModel.CurrentObject as ICommandStation).ShortCircuitOccurred += CommandStation_ShortCircuitOccurred;
            // IsLoaded is set only after the toolbar and the event subscription are in place.
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            // IsLoaded is cleared first, before the toolbar items and the event handler are taken
            // away.
            ViewModel.IsLoaded = false;

            ToolbarItemsViewModel toolbarItems = ToolbarItemsViewModel.GetInstance();
            // All four items are removed, including Detect or Edit, whichever
            // ViewModel_PropertyChanged added last.
            toolbarItems.ToolbarItems.Remove(ToolbarItemTrackPowerState);
            toolbarItems.ToolbarItems.Remove(ToolbarItemDetect);
            toolbarItems.ToolbarItems.Remove(ToolbarItemEdit);
            toolbarItems.ToolbarItems.Remove(ToolbarItemNem651PowerState);

            (ViewModel.CurrentObject as ICommandStation).ShortCircuitOccurred -= CommandStation_ShortCircuitOccurred;
            // The unsubscribe above mirrors the subscribe in OnAppearing; without it, a page shown
            // twice would get the short-circuit handler twice and show two alerts. CurrentObject
            // must implement ICommandStation in both places, or the as-cast yields null.
            base.OnDisappearing();
        }

        /// <summary>
        /// The event can come from a thread other than the UI thread, so all UI work is moved to
        /// the main thread.
        /// </summary>
        private void CommandStation_ShortCircuitOccurred(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Remove HUD Popup
                BrilaTor.Models.App.OnRemoveHud(this, new EventArgs());
                // A 300 ms pause lies between removing the HUD popup and opening the alert, so the
                // two do not overlap on screen.
                await System.Threading.Tasks.Task.Delay(300);

                await Application.Current.MainPage.DisplayAlert(Translation.GetTranslation("dialog.shortCircuitTitle", false), Translation.GetTranslation("dialog.shortCircuitMessage", false), Translation.GetTranslation("dialog.ok", false));
            });
        }

        private void PickerCars_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen, and it can run past a shorter Cars
            // array; the range check skips both cases instead of throwing.
            if (((Picker)sender).SelectedIndex >= 0 && ViewModel.Cars.Length > ((Picker)sender).SelectedIndex)
            {
                ViewModel.Car = ViewModel.Cars[((Picker)sender).SelectedIndex].Locomotive;
            }
        }

        /// <summary>
        /// Rebuilds every tile for ViewModel.Car and runs each time the Car property changes. The
        /// three containers are cleared first, so repeated calls replace the tiles and do not pile
        /// them up.
        /// </summary>
        private void InitCar()
        {
            WrapLayoutFunctions.Children.Clear();
            WrapLayoutConnectors.Children.Clear();
            LocInfo.Children.Clear();

            // Functions
            foreach (Controls.FunctionButtonControl control in ViewModel.Functions)
            {
                // The function buttons come ready-made from the ViewModel and are only placed into
                // the wrap layout here.
                WrapLayoutFunctions.Children.Add(control);
            }

            // Connectors
                // Speed
                Grid gridCurrentSpeed = new Grid()
                {
                    BackgroundColor = (Color)Application.Current.Resources["ButtonDark"],
                    WidthRequest = 80,
                    HeightRequest = 80,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                // The bar is pinned to the bottom of the 80x80 tile, so when its height is bound
                // to CurrentSpeed it grows upward as the speed rises.
                BoxView boxViewCurrentSpeed = new BoxView()
                {
                    BackgroundColor = (Color)Application.Current.Resources["LabelInactive"],
                    WidthRequest = 80,
                    VerticalOptions = LayoutOptions.EndAndExpand
                };
                // These bindings name no source, so they resolve against the BindingContext the
                // grid inherits from the page once it is added to the page's layout.
                boxViewCurrentSpeed.SetBinding(BoxView.HeightRequestProperty, nameof(ViewModel.CurrentSpeed));
                // The bar, icon and both labels all sit in cell 0,0 and are drawn over one another
                // in the order added.
                gridCurrentSpeed.Children.Add(boxViewCurrentSpeed, 0, 0);

                Image imageCurrentSpeed = new Image()
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                imageCurrentSpeed.SetBinding(Image.SourceProperty, nameof(ViewModel.CurrentSpeedIcon));
                gridCurrentSpeed.Children.Add(imageCurrentSpeed, 0, 0);

                // The 45-unit top margin pushes the speed text into the lower part of the 80-unit
                // tile, under the icon.
                Label labelCurrentSpeedRpm = new Label()
                {
                    FontSize = 10,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(2, 45, 2, 2),
                    Text = "0 U/s"
                };
                // The bold title sits at the top of the tile and is cut off with an ellipsis when
                // the translation is too long.
                Label labelCurrentSpeedTitle = new Label()
                {
                    FontSize = 10,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = 1,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Text = Translation.GetTranslation("label.testEngine", false)
                };
                labelCurrentSpeedTitle.SetBinding(Label.TextColorProperty, nameof(ViewModel.CurrentSpeedTopTextColor));
                labelCurrentSpeedRpm.SetBinding(Label.TextColorProperty, nameof(ViewModel.CurrentSpeedBottomTextColor));
                labelCurrentSpeedRpm.SetBinding(Label.TextProperty, nameof(ViewModel.CurrentSpeedRpm));
                gridCurrentSpeed.Children.Add(labelCurrentSpeedTitle, 0, 0);
                gridCurrentSpeed.Children.Add(labelCurrentSpeedRpm, 0, 0);

                // The frame fixes each tile at 80x80 with a 10-unit gap around it; the connector
                // tiles below use the same sizes, so they line up in the wrap layout.
                Frame frameCurrentSpeed = new Frame()
                {
                    WidthRequest = 80,
                    HeightRequest = 80,
                    Padding = 0,
                    Margin = 10,
                    Content = gridCurrentSpeed
                };

                WrapLayoutConnectors.Children.Add(frameCurrentSpeed);

                 // Others
                for (int indexConnector = 0; indexConnector < ViewModel.Car.Connectors.Count; indexConnector++)
                {
                    // Only connectors whose physical name is AUX0_FRONT, AUX0_REAR or AUX1 to AUX8
                    // get a tile; any other connector is skipped.
                    if (ViewModel.Car.Connectors[indexConnector].NamePhysical == eConnectorPhysical.AUX0_FRONT ||
                        ViewModel.Car.Connectors[indexConnector].NamePhysical == eConnectorPhysical.AUX0_REAR ||
                        ViewModel.Car.Connectors[indexConnector].NamePhysical == eConnectorPhysical.AUX1 ||
                        ViewModel.Car.Connectors[indexConnector].NamePhysical == eConnectorPhysical.AUX2 ||
                        ViewModel.Car.Connectors[indexConnector].NamePhysical == eConnectorPhysical.AUX3 ||
                        ViewModel.Car.Connectors[indexConnector].NamePhysical == eConnectorPhysical.AUX4 ||
                        ViewModel.Car.Connectors[indexConnector].NamePhysical == eConnectorPhysical.AUX5 ||
                        ViewModel.Car.Connectors[indexConnector].NamePhysical == eConnectorPhysical.AUX6 ||
                        ViewModel.Car.Connectors[indexConnector].NamePhysical == eConnectorPhysical.AUX7 ||
                        ViewModel.Car.Connectors[indexConnector].NamePhysical == eConnectorPhysical.AUX8)
                    { 
                        // Each tile gets its own connector ViewModel, built from this connector
                        // and the current object as ITester; the as-cast gives null if the object
                        // is not a tester.
                        ThrottleCarsViewModel.CarConnectorViewModel carConnectorViewModel = new ThrottleCarsViewModel.CarConnectorViewModel(ViewModel.Car.Connectors[indexConnector], ViewModel.CurrentObject as ITester);

                        Image image = new Image()
                        {
                            BindingContext = carConnectorViewModel,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center
                        };
                        // Image, grid and both labels share one BindingContext, so icon,
                        // background, PWM text and colors all follow the same connector.
                        image.SetBinding(Image.SourceProperty, nameof(ThrottleCarsViewModel.CarConnectorViewModel.Image));

                        Grid grid = new Grid()
                        {
                            WidthRequest = 80,
                            BindingContext = carConnectorViewModel,
                            HeightRequest = 80,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand
                        };

                        grid.Children.Add(image, 0, 0);

                        Label labelIcon = new Label()
                        {
                            FontSize = 10,
                            BindingContext = carConnectorViewModel,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.End,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Margin = new Thickness(2, 45, 2, 2),
                        };
                        // The title is copied once when the tile is built; only its color is
                        // bound, so a later title change will not show until InitCar runs again.
                        Label labelTitle = new Label()
                        {
                            FontSize = 10,
                            BindingContext = carConnectorViewModel,
                            FontAttributes = FontAttributes.Bold,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Start,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Text = carConnectorViewModel.Title,
                            Margin = 1,
                            LineBreakMode = LineBreakMode.TailTruncation,
                        };
                        labelIcon.SetBinding(Label.TextColorProperty, nameof(ThrottleCarsViewModel.CarConnectorViewModel.TextColor));
                        labelIcon.SetBinding(Label.TextProperty, nameof(ThrottleCarsViewModel.CarConnectorViewModel.PwmText));
                        labelTitle.SetBinding(Label.TextColorProperty, nameof(ThrottleCarsViewModel.CarConnectorViewModel.TextColor));

                        grid.Children.Add(labelIcon, 0, 0);
                        grid.Children.Add(labelTitle, 0, 0);

                        // The background color is bound as well, so the connector ViewModel can
                        // recolor the whole tile.
                        grid.SetBinding(Grid.BackgroundColorProperty, nameof(ThrottleCarsViewModel.CarConnectorViewModel.BackgroundColor));

                        Frame frame = new Frame()
                        {
                            WidthRequest = 80,
                            HeightRequest = 80,
                            Padding = 0,
                            Margin = 10,
                            Content = grid
                        };

                        WrapLayoutConnectors.Children.Add(frame);
                    }
                }

            // Accessories
            LocInfo.Children.Add(new BoxView()
            {
                Margin = new Thickness(-10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["ButtonDark"],
            }, 0, 0);
            // Two boxes in cell 0,0 with negative margins of 10 and 5 make a dark outer border
            // around a light inner panel behind the car pictures.
            LocInfo.Children.Add(new BoxView()
            {
                Margin = new Thickness(-5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.WhiteSmoke,
            }, 0, 0);

            // Without an image path the whole picture area is hidden, and no equipment pictures
            // are added either.
            if (ViewModel.ImagePath != null)
            {
                // Main image
                Image imageMain = new Image()
                {
                    BindingContext = this.BindingContext
                };
                // The main picture's BindingContext is the page's own context, so its source
                // follows ViewModel.ImagePath.
                imageMain.SetBinding(Image.SourceProperty, nameof(ViewModel.ImagePath));
                imageMain.VerticalOptions = LayoutOptions.FillAndExpand;
                imageMain.HorizontalOptions = LayoutOptions.FillAndExpand;
                LocInfo.Children.Add(imageMain, 0, 0);

                // Equipment...
                foreach (SimulationViewModel.LocomotiveDetailEquipmentViewModel equipment in ViewModel.Equipments)
                {
                    // Each equipment picture is layered over the main picture in cell 0,0; its
                    // bound opacity decides whether that piece of equipment shows.
                    Image imageEquipment = new Image()
                    {
                        BindingContext = equipment
                    };
                    imageEquipment.SetBinding(Image.SourceProperty, nameof(SimulationViewModel.LocomotiveDetailEquipmentViewModel.ImagePath));
                    imageEquipment.SetBinding(Image.OpacityProperty, nameof(SimulationViewModel.LocomotiveDetailEquipmentViewModel.Opacity));
                    imageEquipment.VerticalOptions = LayoutOptions.FillAndExpand;
                    imageEquipment.HorizontalOptions = LayoutOptions.FillAndExpand;
                    LocInfo.Children.Add(imageEquipment, 0, 0);
                }
                LocInfo.IsVisible = true;
            }
            else
            {
                LocInfo.IsVisible = false;
            }
        }

        /// <summary>
        /// The double from the slider is cast to byte, which drops the fraction: 12.7 becomes speed
        /// step 12. The current direction is kept.
        /// </summary>
        private void Slider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Only a Locomotive carries a Speed; any other car type, or no car, ignores the
            // slider.
            if (ViewModel.Car != null && (ViewModel.Car is Locomotive))
            {
                ((Locomotive)ViewModel.Car).Speed = new Speed((byte)e.NewValue, ((Locomotive)ViewModel.Car).Speed.Direction);
            }
        }

        /// <summary>
        /// Only BACKWARD switches to FORWARD; any other direction switches to BACKWARD. The speed
        /// step is kept either way.
        /// </summary>
        private void Button_Direction_Clicked(object sender, EventArgs e)
        {
            if(ViewModel.Car != null && (ViewModel.Car is Locomotive))
            {
                if(((Locomotive)ViewModel.Car).Speed.Direction == eDirections.BACKWARD)
                {
                    ((Locomotive)ViewModel.Car).Speed = new Speed(((Locomotive)ViewModel.Car).Speed.Step, eDirections.FORWARD);
                }
                else
                {
                    ((Locomotive)ViewModel.Car).Speed = new Speed(((Locomotive)ViewModel.Car).Speed.Step, eDirections.BACKWARD);
                }
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Change notices can arrive from any thread, so they are handled on the main thread,
            // where toolbar items and layouts can be changed.
            Device.BeginInvokeOnMainThread(() =>
            {
                ToolbarItemsViewModel itemsViewModel = ToolbarItemsViewModel.GetInstance();
                string propertyName = e.PropertyName;
                // The icon shows flash_on while track power is on and flash_off while it is off.
                if (propertyName == "TrackPowerState")
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (this.ToolbarItemTrackPowerState != null)
                        {
                            this.ToolbarItemTrackPowerState.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.NOTIFICATION, ViewModel.TrackPowerState ? "flash_on" : "flash_off", eIconColor.WHITE);
                        }
                    });
                }
                else if (propertyName == "Car")
                {
                    // A new car rebuilds every tile; see InitCar.
                    InitCar();
                }
                else if (propertyName == "CarAddressHasChanged")
                {
                    // Both items are removed first, so after each notice exactly one of Detect or
                    // Edit is in the toolbar and neither appears twice.
                    itemsViewModel.ToolbarItems.Remove(this.ToolbarItemDetect);
                    itemsViewModel.ToolbarItems.Remove(this.ToolbarItemEdit);
                    // A changed address offers Detect; an unchanged address offers Edit. A null
                    // item for the chosen case leaves neither item shown.
                    if (ViewModel.CarAddressHasChanged)
                    {
                        if (this.ToolbarItemDetect != null)
                        {
                            itemsViewModel.ToolbarItems.Add(this.ToolbarItemDetect);
                        }
                    }
                    else if (this.ToolbarItemEdit != null)
                    {
                        itemsViewModel.ToolbarItems.Add(this.ToolbarItemEdit);
                    }
                }
                else if (propertyName == "IsTesterNem651Enabled")
                {
                    if (this.ToolbarItemNem651PowerState != null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // The icon follows IsTesterNem651Enabled and is drawn in white.
                            this.ToolbarItemNem651PowerState.IconImageSource = SolderaFunctionSymbol.GetSolderaFunctionSymbolIconPath(3, ViewModel.IsTesterNem651Enabled, eIconColor.WHITE);
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Toggles track power on the command station; the work is wrapped in a Command and run
        /// right away.
        /// </summary>
        private void ToolbarItemTrackPowerState_Clicked(object sender, EventArgs e)
        {
            new Command(() =>
            {
                if ((ViewModel.CurrentObject as ICommandStation).TrackPowerState)
                {
                    (ViewModel.CurrentObject as ICommandStation).TrackPowerState = false;
                }
                else
                {
                    (ViewModel.CurrentObject as ICommandStation).TrackPowerState = true;
                    // Switching power on also turns on tester mode when the station is a tester;
                    // switching power off leaves IsTesterEnabled unchanged.
                    if (ViewModel.CurrentObject is ITester)
                    {
                        (ViewModel.CurrentObject as ITester).IsTesterEnabled = true;
                    }
                }
            }).Execute(true);
        }

        private void ToolbarItemDetect_Clicked(object sender, EventArgs e)
        {
            // With no address known, the address is detected first; once an address exists, the
            // decoder is detected instead.
            if (string.IsNullOrEmpty(ViewModel.CarAddress))
            {
                ViewModel.DetectLocoAddressCommand.Execute(null);
            }
            else
            {
                ViewModel.DetectLocoDecoderCommand.Execute(null);
            }
        }

        private void ToolbarItemEdit_Clicked(object sender, EventArgs e)
        {
            // The page itself is passed as the command parameter.
            ViewModel.EditCurrentCarDecoderCommand.Execute(this);
        }

        private void ToolbarItemNem651PowerState_Clicked(object sender, EventArgs e)
        {
            // The page is passed as the parameter; the icon is updated later, when the ViewModel
            // reports IsTesterNem651Enabled.
            ViewModel.ToggleTesterNem651StateCommand.Execute(this);
        }
    }
}
