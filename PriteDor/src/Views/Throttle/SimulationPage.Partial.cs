using PriteDor.Layouts;
using Xamarin.Forms;

namespace PriteDor.Views.Throttle
{
    public partial class SimulationPage
    {
        private WrapLayout WrapLayoutFunctions;
        private WrapLayout WrapLayoutConnectors;
        private Grid LocInfo;

        /// <summary>
        /// The page is built in code: the function switches, the output tiles and the locomotive's picture.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Simulation";
            WrapLayoutFunctions = new WrapLayout();
            WrapLayoutConnectors = new WrapLayout();
            LocInfo = new Grid();
            Content = new ScrollView { Content = new StackLayout { Children = { WrapLayoutFunctions, WrapLayoutConnectors, LocInfo } } };
        }
    }
}
