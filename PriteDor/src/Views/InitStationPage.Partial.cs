/*
 * Adds a button for each command station that appears in a watched collection; clicking it passes
 * that station, wrapped in CommandStationButtonClickedEventArgs, to CommandStationButton_Clicked.
 */
using System.Collections.Specialized;
using BrilaTor.Models.Abstracts;
using Xamarin.Forms;

namespace PriteDor.Views
{
    public partial class InitStationPage
    {
        /// <summary>
        /// A button for each station found, which runs the test routine on it.
        /// </summary>
        private void CommandStations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions carry NewItems; removals and resets bring none, so they neither add
            // nor take away a button.
            if (e.NewItems == null)
                return;
            foreach (iCommandStation commandStation in e.NewItems)
            {
                // Children are added on the main thread, with one queued call per new station.
                Device.BeginInvokeOnMainThread(() =>
                {
                    var button = new Button { Text = commandStation.Name };
                    // Each foreach pass has its own commandStation, so every button sends the
                    // station it was made for; the button, not the event's sender, goes as sender.
                    button.Clicked += (sender1, e1) => CommandStationButton_Clicked(button, new CommandStationButtonClickedEventArgs(commandStation));
                    StackLayoutCommandStations.Children.Add(button);
                });
            }
        }
    }
}
