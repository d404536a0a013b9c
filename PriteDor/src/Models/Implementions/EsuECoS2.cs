/*
 * Wraps a BrilaTor EsuECoS2 command-station model for the app layer, handing it to
 * EsuPlatform2Base and also keeping it in a property typed as the ECoS2 model.
 */
#region

using System.Resources;
using BrilaTor.Enums;
using BrilaTor.EventArgs;
using BrilaTor.Models;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.CommandStations.Esu;
using PriteDor.Interfaces.CommandStation;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

#endregion

// ReSharper disable once CheckNamespace
namespace PriteDor.Models.Implementions
{
    public class EsuECoS2 : EsuPlatform2Base
    {
        /// <summary>
        /// Assigned only in the constructor; the private setter keeps it the same object the base
        /// class was built with.
        /// </summary>
        public BrilaTor.Models.CommandStations.Esu.EsuECoS2 CommandStation { get; private set; }

        public EsuECoS2(BrilaTor.Models.CommandStations.Esu.EsuECoS2 commandStation)
            : base(commandStation)
        {
            CommandStation = commandStation;
        }
    }
}
