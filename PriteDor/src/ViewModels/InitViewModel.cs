/*
 * Backs a start screen: the constructor fills Items with two fixed entries and hooks the static
 * found events of two device kinds, so a later DiscoverCommandStations call fills CommandStations
 * as each device is reported.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using PriteDor.Models;
using Xamarin.Forms;

using BrilaTor.Models.Abstracts;

namespace PriteDor.ViewModels
{
    public class InitViewModel : BaseViewModel
    {
        public ObservableCollection<Item> Items { get; private set; }

        public ObservableCollection<iCommandStation> CommandStations { get; private set; }

        public InitViewModel()
        {
            Title = "SOLDERA";

            // These events are static, so every InitViewModel built adds its own handlers, and
            // each instance then receives every later discovery.
            BrilaTor.Models.CommandStations.Esu.SolderaSmartBox.SolderaSmartBoxFound += SolderaSmartBox_SolderaSmartBoxFound;
            BrilaTor.Models.CommandStations.SolderaProgrammerBoard.SolderaProgrammerBoard.SolderaProgrammerBoardFound += SolderaProgrammerBoard_SolderaProgrammerBoardFound;

            
            Items = new ObservableCollection<Item>();
            CommandStations = new ObservableCollection<iCommandStation>();
            
            Items.Add(new Item { Text = "Über", Description = "SOLDERA" });
            Items.Add(new Item { Text = "Test", Description = "Blub" });
        }

        private void SolderaProgrammerBoard_SolderaProgrammerBoardFound(object sender, BrilaTor.EventArgs.SolderaProgrammerBoardFoundEventArgs e)
        {
            // Nothing is de-duplicated here, so a board reported twice is listed twice.
            CommandStations.Add(e.SolderaProgrammerBoard);
        }

        private void SolderaSmartBox_SolderaSmartBoxFound(object sender, BrilaTor.EventArgs.SolderaSmartBoxFoundEventArgs e)
        {
            CommandStations.Add(e.SolderaSmartBox);
        }

        /// <summary>
        /// Results come back only through the found events hooked in the constructor, not as return
        /// values.
        /// </summary>
        public void DiscoverCommandStations()
        {
            BrilaTor.Models.CommandStations.Esu.Platform2.Base.DiscoverSolderaSmartBoxes();
            BrilaTor.Models.CommandStations.SolderaProgrammerBoard.SolderaProgrammerBoard.DiscoverSolderaProgrammerBoards();
        }
    }
}
