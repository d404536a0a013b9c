/*
 * Sets up a page for finding and trying command stations, with an InitViewModel as its binding
 * source. When the page appears, it listens for changes to the view model's station list and
 * starts station discovery once, three seconds later. Clicking a station button runs a fixed
 * hardware test against that station: it connects, gets or creates a locomotive, adds two decoder
 * functions, powers the track, toggles the functions, drives forward and back, and cuts power. The
 * add button asks what kind of object to add.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Models.Decoders;
using BrilaTor.Translation;
using PriteDor.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InitStationPage : ContentPage
    {
        /// <summary>
        /// Set once in the constructor; it is the same object as BindingContext, so XAML bindings
        /// and code-behind share one state.
        /// </summary>
        public InitViewModel ViewModel { get; private set; }
        public InitStationPage()
        {
            InitializeComponent();

            BindingContext = ViewModel = new InitViewModel();

            

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The handler is attached before discovery is scheduled, so stations added to the list
            // by discovery reach it.
            ViewModel.CommandStations.CollectionChanged += CommandStations_CollectionChanged;

            //Eventuell vorhanden Zentralen suchen
            Device.StartTimer(TimeSpan.FromSeconds(3.0), () => {
                ViewModel.DiscoverCommandStations();
                // Returning false stops the timer after its first tick, so discovery runs once,
                // three seconds after the page appears.
                return false;
            });

            // This is set as soon as discovery is scheduled, so IsLoaded is already true before
            // any station has been found.
            ViewModel.IsLoaded = true;
        }

        /// <summary>
        /// Test routine: switches functions and drives the locomotive, waiting without blocking the
        /// UI thread for roughly 27 seconds in total (1 + 10 + 4 + 4 + 5 + dialogs).
        /// </summary>
        private async void CommandStationButton_Clicked(object sender, CommandStationButtonClickedEventArgs e)
        {
            await DisplayAlert("Start", e.CommandStation.GetType().ToString(), "OK");

            e.CommandStation.Connect();


            // The `as` cast gives null when address 1001 is missing or is not a Locomotive, and
            // either case falls through to creating one.
            Locomotive car = (e.CommandStation.GetLocomotive(1001) as Locomotive);
            if (car == null)
            {
                car = new Locomotive(e.CommandStation, "3");
            }

            // Function numbers 0 and 1 are the numbers that GetFunction reads below.
            car.Decoder.Functions.Add(new BrilaTor.Models.Decoders.Function(car.Decoder, 0, new TranslationDictionary("Licht"), BrilaTor.Enums.RailCom.eFunctionIcon.FunctionSound, false, false)); ;
            car.Decoder.Functions.Add(new BrilaTor.Models.Decoders.Function(car.Decoder, 1, new TranslationDictionary("Licht1"), BrilaTor.Enums.RailCom.eFunctionIcon.FunctionLight, false, false)); ;

            // The car's own decoder: a new one would replace it and drop the functions just added.
            ConfigurationVariable configurationVariable = new ConfigurationVariable(car.Decoder,1,null);

            //Strom aktivieren
            e.CommandStation.PowerMode = (ushort)Models.PowerMode.ProgramMain;

            ////Licht einschalten
            car.GetFunction(0).State = true;
            await Task.Delay(1000);
            car.GetFunction(0).State = false;

            //Eigene Funktion testen
            for (int i = 0; i < 10; i++)
            {
                // Ten toggles are an even number, so function 1 ends in the state it started in,
                // for example false to true and back five times.
                car.GetFunction(1).State = !car.GetFunction(1).State;
                await Task.Delay(1000);
            }
            car.GetFunction(0).State = true;

            //Fahren
            car.Speed = new Speed(20, eDirections.Forward);

            // The sequence is 4 s forward at speed 20, Stop, a 4 s pause, then 5 s in reverse at
            // the same speed before power is cut.
            await Task.Delay(4000);
            car.Stop();
            await Task.Delay(4000);
            car.Speed = new Speed(20, eDirections.Reverse);
            await Task.Delay(5000);

            //Strom deaktivieren
            e.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;

            await DisplayAlert("Ende", e.CommandStation.GetType().ToString(), "OK");
        }

        private async void ButtonAdd_Clicked(object sender, EventArgs e)
        {
            // DisplayActionSheet returns the text of the pressed button, so each case matches one
            // offered label; Cancel or a dismissal lands in default.
            string action = await DisplayActionSheet("What to add", "Cancel", null, "Command Station", "Locomotive", "Switch");
            switch (action)
            {
                case "Command Station":
                    break;
                case "Locomotive":
                    break;
                case "Switch":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Carries the station behind a clicked button; the private setter fixes it at
        /// construction.
        /// </summary>
        private class CommandStationButtonClickedEventArgs : System.EventArgs
        {
            public iCommandStation CommandStation { get; private set; }
            public CommandStationButtonClickedEventArgs(iCommandStation commandStation)
            {
                this.CommandStation = commandStation;
            }
        }
    }
}
