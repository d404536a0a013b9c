using System.Collections.Generic;
using PriteDor.ViewModels.Throttle;
using Xamarin.Forms;

namespace PriteDor.Views.Throttle
{
    public partial class ThrottleSusiPage
    {
        /// <summary>
        /// One power item for each device that can power the module; tapped while the module is
        /// off, it chooses its device.
        /// </summary>
        public ThrottleSusiPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new ThrottleSusiViewModel();
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ToolbarItemsSusiPowerState = new Dictionary<object, ToolbarItem>();
            foreach (var device in ViewModel.SusiDevices)
            {
                var toolbarItem = new ToolbarItem { Text = "SUSI " + device.Value };
                toolbarItem.Clicked += (sender, e) =>
                {
                    if (!ViewModel.IsSusiEnabled)
                        ViewModel.Susi.SusiSelectedDevice = device;
                };
                toolbarItem.Clicked += ToggleSusiPowerState;
                ToolbarItemsSusiPowerState.Add(device.Key, toolbarItem);
            }
        }
    }
}
