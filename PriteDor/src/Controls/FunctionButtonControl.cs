using System;
using Xamarin.Forms;

namespace PriteDor.Controls
{
    /// <summary>
    /// One function key of a throttle: its name and a switch that turns it on and off.
    /// </summary>
    public class FunctionButtonControl : StackLayout
    {
        public FunctionButtonControl(string name, bool isOn, Action<bool> switched)
        {
            Orientation = StackOrientation.Horizontal;
            var switchState = new Switch { IsToggled = isOn };
            switchState.Toggled += (sender, e) => switched(e.Value);
            Children.Add(new Label { Text = name, VerticalOptions = LayoutOptions.Center });
            Children.Add(switchState);
        }
    }
}
