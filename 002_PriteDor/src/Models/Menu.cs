using System;
using System.Collections.Generic;
using System.Linq;
using BrilaTor.Translation;

namespace PriteDor.Models
{
    /// <summary>
    /// The menu of the hub (MainPage) and of MasterPage, one line per entry: group key (the page's
    /// folder under Views, lower case), title key, page type, the type the current object must be
    /// or implement, and whether the entry is for experts. Parameters after that are handed to the
    /// page's constructor after the current object.
    /// </summary>
    public static class Menu
    {
        public static readonly MenuEntry[] Entries =
        {
            // information
            new MenuEntry("information", "menu.protocolConfiguration", typeof(Views.Information.CommandStationProtocolConfigurationPage), typeof(Interfaces.CommandStation.IProtocolConfiguration), false, ViewModels.Information.CommandStationProtocolConfigurationViewModel.eConfigurationView.All),
            new MenuEntry("information", "menu.currentState", typeof(Views.Information.CommandStationCurrentStatePage), typeof(Interfaces.CommandStation.ICurrentStateInformation)),
            new MenuEntry("information", "menu.wiFiConfiguration", typeof(Views.Information.WiFiConfigurationPage), typeof(Interfaces.CommandStation.IWiFiConfiguration)),
            new MenuEntry("information", "menu.susiProtocol", typeof(Views.Information.SusiProtocolPage), typeof(Interfaces.Project.ISusi)),
            new MenuEntry("information", "menu.powerManagement", typeof(Views.Information.PowerManagementPage), typeof(Interfaces.Project.IPowerManagement)),
            new MenuEntry("information", "menu.decoderDetail", typeof(Views.Information.DecoderDetailPage), typeof(Interfaces.CommandStation.IDecoderDetail)),
            new MenuEntry("information", "menu.decoderReset", typeof(Views.Information.DecoderResetPage), typeof(Interfaces.Project.MotorControlTheory.IReset)),
            new MenuEntry("information", "menu.errorLog", typeof(Views.Information.ErrorPage), typeof(Interfaces.Project.MotorControlTheory.IErrorLog)),
            // commandstation
            // create
            // cv
            // engine
            // analogconfiguration
            // intellimatic
            // solderasmartmeasurecar
            // equipment
            // functionkeys
            // functionmapping
            // sound
            // throttle
            // managedobjects
            // automaticmode
            // common
            new MenuEntry("common", "menu.settingsPsp", typeof(Views.Common.SettingsPspPage), typeof(Implementions.SolderaSmartProgrammer)),
            // debugger
            new MenuEntry("debugger", "menu.update", typeof(Views.Debugger.FirmwarePage), typeof(Implementions.SolderaSmartProgrammer)),
        };

        /// <summary>
        /// The entries that show for the object: it is, or implements, the entry's type.
        /// </summary>
        public static IEnumerable<MenuEntry> For(object currentObject) => Entries.Where(entry => entry.ObjectType.IsInstanceOfType(currentObject));

        /// <summary>
        /// One item per group that the object has: the group's first entry, titled with the group.
        /// </summary>
        public static IEnumerable<LeftMenuItem> Groups(object currentObject) => For(currentObject).GroupBy(entry => entry.Group).Select(group =>
        {
            LeftMenuItem item = group.First().ToLeftMenuItem(currentObject);
            item.Title = Translation.GetTranslation("group." + group.Key);
            return item;
        });
    }

    public class MenuEntry
    {
        public MenuEntry(string group, string title, Type page, Type objectType, bool isExpert = false, params object[] parameters)
        {
            Group = group;
            Title = title;
            Page = page;
            ObjectType = objectType;
            IsExpert = isExpert;
            Parameters = parameters;
        }

        public string Group { get; }
        public string Title { get; }
        public Type Page { get; }
        public Type ObjectType { get; }
        public bool IsExpert { get; }
        public object[] Parameters { get; }

        /// <summary>
        /// The page gets the object when its constructor takes one; a page without parameters
        /// reads it from MasterViewModel.OpenObject.
        /// </summary>
        public LeftMenuItem ToLeftMenuItem(object currentObject) => new LeftMenuItem
        {
            Title = Translation.GetTranslation(Title),
            Main = Group,
            Destination = Page,
            Parameters = Page.GetConstructors().Any(constructor => constructor.GetParameters().Length > 0) ? new[] { currentObject }.Concat(Parameters).ToArray() : null,
            IsExpert = IsExpert,
        };
    }
}
