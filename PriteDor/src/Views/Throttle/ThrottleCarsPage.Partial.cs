/*
 * Builds the throttle page for cars. A new ThrottleCarsViewModel's changes go to
 * ViewModel_PropertyChanged and, for CurrentCar, also to ViewModel_CurrentCarPropertyChanged.
 * ThrottleToolbar.Create makes track-power, edit and add items, and AddCarButton adds one choosing
 * button per car.
 */
using PriteDor.ViewModels.Throttle;
using Xamarin.Forms;

namespace PriteDor.Views.Throttle
{
    public partial class ThrottleCarsPage
    {
        public ThrottleCarsPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new ThrottleCarsViewModel();
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Subscribed second, so on a CurrentCar change the general handler runs first, then
            // this one.
            ViewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.CurrentCar))
                    ViewModel_CurrentCarPropertyChanged(sender, e);
            };
            ToolbarItemTrackPowerState = ThrottleToolbar.Create("trackPower", ToggleTrackPower_Clicked);
            ToolbarItemEdit = ThrottleToolbar.Create("edit", ToolbarItemEdit_Clicked);
            ToolbarItemAddLocomotive = ThrottleToolbar.Create("add", ToolbarItemAddLocomotive_Clicked);
        }

        /// <summary>
        /// A button with the car's name that chooses it.
        /// </summary>
        private void AddCarButton(ThrottleCarsViewModel.CarButtonViewModel car)
        {
            // The car's SelectCommand does the choosing, so no click handler is needed; the
            // caption is the name at the time the button is made.
            StackLayoutCars.Children.Add(new Button { Text = car.Name, Command = car.SelectCommand });
        }
    }
}
