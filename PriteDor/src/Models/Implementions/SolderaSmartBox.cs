/*
 * Wraps a BrilaTor SolderaSmartBox command-station model, passing it to EsuPlatform2Base and
 * keeping it in a property typed as the SmartBox model so callers need no cast.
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
    public class SolderaSmartBox : EsuPlatform2Base
    {
        /// <summary>
        /// Assigned only in the constructor, so it always refers to the object given to the base
        /// constructor.
        /// </summary>
        public BrilaTor.Models.CommandStations.Esu.SolderaSmartBox CommandStation { get; private set; }

        public SolderaSmartBox(BrilaTor.Models.CommandStations.Esu.SolderaSmartBox commandStation)
            : base(commandStation)
        {
            CommandStation = commandStation;
        }
    }
}
