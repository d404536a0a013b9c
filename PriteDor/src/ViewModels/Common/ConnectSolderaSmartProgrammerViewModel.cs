/*
 * Lists the programmers that discovery reports while the page is shown and hands one on when
 * chosen. Showing the page clears the list, subscribes to the static found event and starts
 * discovery; hiding it stops discovery and unsubscribes. Found programmers are wrapped and added
 * on the main thread, and the connect command raises SmartProgrammerConnected on a worker thread
 * with the chosen wrapper.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Translation;
using Xamarin.Forms;

using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;
using SolderaSmartProgrammer = PriteDor.Models.Implementions.SolderaSmartProgrammer;

namespace PriteDor.ViewModels.Common
{
    /// <summary>
    /// The SmartProgrammers that discovery finds while the page is shown; choosing one hands it on
    /// through SmartProgrammerConnected.
    /// </summary>
    public class ConnectSolderaSmartProgrammerViewModel : BaseViewModel
    {
        public ConnectSolderaSmartProgrammerViewModel()
        {
            Title = Translation.GetTranslation("eSolderaSmartProgrammerExtensions.SolderaSmartProgrammer");
            ConnectCommand = new Command<SolderaSmartProgrammer>(OnConnectCommand);
        }

        public event EventHandler<SmartProgrammerConnectedEventArgs> SmartProgrammerConnected;

        public ObservableCollection<SolderaSmartProgrammer> SolderaSmartProgrammers { get; } = new ObservableCollection<SolderaSmartProgrammer>();

        public ICommand ConnectCommand { get; }

        /// <summary>
        /// Discovery runs while the page is shown.
        /// </summary>
        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                // Only the change from hidden to shown acts, so a repeated true does not subscribe
                // the handler twice; the list is emptied so entries from an earlier showing go.
                if (value && !base.IsLoaded)
                {
                    SolderaSmartProgrammers.Clear();
                    // Subscribing before discovery starts means no reply is missed; the event is
                    // static, so it keeps this view model reachable until the handler is removed.
                    Station.SolderaSmartProgrammerFound += SolderaSmartProgrammerFound;
                    Station.DiscoverSolderaSmartProgrammer();
                }
                else if (!value && base.IsLoaded)
                {
                    Station.DiscoverSolderaSmartProgrammerStop();
                    Station.SolderaSmartProgrammerFound -= SolderaSmartProgrammerFound;
                }
                base.IsLoaded = value;
            }
        }

        private void SolderaSmartProgrammerFound(object sender, BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammerFoundEventArgs e)
        {
            // Adds are posted to the main thread, where the bound collection's changes belong.
            Device.BeginInvokeOnMainThread(() => SolderaSmartProgrammers.Add(new SolderaSmartProgrammer(e.SolderaSmartProgrammer)));
        }

        private void OnConnectCommand(SolderaSmartProgrammer solderaSmartProgrammer)
        {
            // The handlers wait for dialogs shown on the main thread, so they are called off it.
            Task.Run(() => SmartProgrammerConnected?.Invoke(this, new SmartProgrammerConnectedEventArgs(solderaSmartProgrammer)));
        }

        public class SmartProgrammerConnectedEventArgs : EventArgs
        {
            public SmartProgrammerConnectedEventArgs(SolderaSmartProgrammer solderaSmartProgrammer)
            {
                SolderaSmartProgrammer = solderaSmartProgrammer;
            }

            public SolderaSmartProgrammer SolderaSmartProgrammer { get; }
        }
    }
}
