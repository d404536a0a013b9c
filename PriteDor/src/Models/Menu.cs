/*
 * Lists every menu entry of the app in one table and turns the entries that fit the current object
 * into LeftMenuItem values. For filters the table by testing the object against each entry's
 * ObjectType. Groups groups that result by key and builds one item per group from its first entry,
 * titled with the group's translated name. ToLeftMenuItem is the single place where an entry
 * becomes an item: it translates the title key and assembles the page's constructor arguments.
 * Nothing is cached: For and Groups are deferred LINQ queries, so each enumeration filters the
 * table again, builds new items and reads the translations anew.
 */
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
        /// <summary>
        /// Order in this table matters. Groups emits groups in the order their key first appears
        /// here, and the first matching entry of each group becomes that group's destination, so
        /// moving a line can change both the hub order and the page a group opens. An entry matches
        /// through its fourth argument: an interface matches every implementing object and a class
        /// matches its subclasses too, so the log entry with typeof(object) appears for any object
        /// that is not null. Extra page arguments, such as eConfigurationView.All or
        /// eConnectorPhysical.None, must follow an explicit false for isExpert.
        /// </summary>
        public static readonly MenuEntry[] Entries =
        {
            // information
            new MenuEntry("information", "menu.name", typeof(Views.Information.NamePage), typeof(Interfaces.Project.Protocol.IRailcom)),
            new MenuEntry("information", "menu.address", typeof(Views.Information.AddressPage), typeof(Interfaces.Project.Protocol.IDcc)),
            new MenuEntry("information", "menu.symbol", typeof(Views.Information.SymbolPage), typeof(Interfaces.Project.Protocol.IRailcom)),
            new MenuEntry("information", "menu.protocolConfiguration", typeof(Views.Information.CommandStationProtocolConfigurationPage), typeof(Interfaces.CommandStation.IProtocolConfiguration), false, ViewModels.Information.CommandStationProtocolConfigurationViewModel.eConfigurationView.All),
            new MenuEntry("information", "menu.currentState", typeof(Views.Information.CommandStationCurrentStatePage), typeof(Interfaces.CommandStation.ICurrentStateInformation)),
            new MenuEntry("information", "menu.wiFiConfiguration", typeof(Views.Information.WiFiConfigurationPage), typeof(Interfaces.CommandStation.IWiFiConfiguration)),
            new MenuEntry("information", "menu.susiProtocol", typeof(Views.Information.SusiProtocolPage), typeof(Interfaces.Project.ISusi)),
            new MenuEntry("information", "menu.powerManagement", typeof(Views.Information.PowerManagementPage), typeof(Interfaces.Project.IPowerManagement)),
            new MenuEntry("information", "menu.decoderDetail", typeof(Views.Information.DecoderDetailPage), typeof(Interfaces.CommandStation.IDecoderDetail)),
            new MenuEntry("information", "menu.decoderReset", typeof(Views.Information.DecoderResetPage), typeof(Interfaces.Project.MotorControlTheory.IReset)),
            new MenuEntry("information", "menu.errorLog", typeof(Views.Information.ErrorPage), typeof(Interfaces.Project.MotorControlTheory.IErrorLog)),
            // commandstation
            new MenuEntry("commandstation", "menu.writeProjectToDecoder", typeof(Views.CommandStation.WriteProjectToDecoderPage), typeof(Implementions.ProjectFile)),
            // create
            // cv
            new MenuEntry("cv", "menu.configurationVariables", typeof(Views.CV.ConfigurationVariablePage), typeof(Interfaces.CommandStation.IConfigurationVariable)),
            new MenuEntry("cv", "menu.basicConfiguration", typeof(Views.CV.BasicConfigurationPage), typeof(Implementions.BaseDecoder)),
            new MenuEntry("cv", "menu.susiConfigurationVariables", typeof(Views.CV.SusiConfigurationVariablesPage), typeof(Implementions.SolderaSmartProgrammer)),
            new MenuEntry("cv", "menu.changedConfigurationVariables", typeof(Views.CV.ChangedConfigurationVariablesPage), typeof(Interfaces.Project.IConfigurationVariables)),
            new MenuEntry("cv", "menu.exportConfigurationVariables", typeof(Views.CV.ExportConfigurationVariablesPage), typeof(Interfaces.Project.IConfigurationVariables)),
            new MenuEntry("cv", "menu.projectConfigurationVariables", typeof(Views.CV.ProjectConfigurationVariablesPage), typeof(Interfaces.Project.IProject)),
            // engine
            new MenuEntry("engine", "menu.speedSettings", typeof(Views.Engine.SpeedSettingsPage), typeof(Interfaces.Project.IEngineBase)),
            new MenuEntry("engine", "menu.speedFactor", typeof(Views.Engine.SpeedFactorPage), typeof(Interfaces.Project.IEngineBase)),
            new MenuEntry("engine", "menu.brakeControl", typeof(Views.Engine.BrakeControlPage), typeof(Interfaces.Project.BrakeControl.IABC)),
            new MenuEntry("engine", "menu.motorControlTheory", typeof(Views.Engine.MotorControlTheoryPage), typeof(Interfaces.Project.MotorControlTheory.IBaseControlTheory)),
            new MenuEntry("engine", "menu.motorControlTheory", typeof(Views.Engine.MotorControlTheoryPage), typeof(Implementions.SolderaSmartDecoderXP5_1)),
            new MenuEntry("engine", "menu.shuntingTango", typeof(Views.Engine.ShuntingTangoPage), typeof(Interfaces.Project.BrakeControl.IShuntingTango)),
            new MenuEntry("engine", "menu.calibrateWithMeasureCar", typeof(Views.Engine.CalibrateWithMeasureCarPage), typeof(Implementions.BaseDecoder)),
            // analogconfiguration
            new MenuEntry("analogconfiguration", "menu.analogProtocols", typeof(Views.AnalogConfiguration.AnalogProtocolsPage), typeof(Interfaces.Project.Protocol.IDirectCurrent), false, ViewModels.AnalogConfiguration.AnalogProtocolsViewModel.eShowParameter.All),
            new MenuEntry("analogconfiguration", "menu.analogVoltage", typeof(Views.AnalogConfiguration.AnalogVoltagePage), typeof(Interfaces.Project.MotorControlTheory.IEngineDirectCurrent)),
            new MenuEntry("analogconfiguration", "menu.analogMotorTheory", typeof(Views.AnalogConfiguration.AnalogMotorTheoryPage), typeof(Interfaces.Project.MotorControlTheory.IAnalog)),
            // intellimatic
            new MenuEntry("intellimatic", "menu.intellimatic", typeof(Views.Intellimatic.IntellimaticGeneralPage), typeof(Interfaces.Project.IIntellimatic)),
            // solderasmartmeasurecar
            new MenuEntry("solderasmartmeasurecar", "menu.currentData", typeof(Views.SolderaSmartMeasureCar.CurrentDataPage), typeof(Implementions.SolderaSmartMeasureCar)),
            // equipment
            new MenuEntry("equipment", "menu.equipment", typeof(Views.Equipment.EquipmentGeneralPage), typeof(Interfaces.Project.Effects.IExtendedBlinkGenerators)),
            new MenuEntry("equipment", "menu.connector", typeof(Views.Equipment.ConnectorPage), typeof(Interfaces.Project.IConnectors), false, BrilaTor.Enums.eConnectorPhysical.None),
            // functionkeys
            new MenuEntry("functionkeys", "menu.functionKeys", typeof(Views.FunctionKeys.FunctionKeysGeneralPage), typeof(Interfaces.Project.IFunctionKeys)),
            new MenuEntry("functionkeys", "menu.toggleFunctionKey", typeof(Views.FunctionKeys.ToggleFunctionKeyPage), typeof(Interfaces.Project.IFunctionKeys)),
            // functionmapping
            new MenuEntry("functionmapping", "menu.functionMapping", typeof(Views.FunctionMapping.FunctionMappingGeneralPage), typeof(Interfaces.Project.IFunctionMappings)),
            // sound
            new MenuEntry("sound", "menu.soundGeneral", typeof(Views.Sound.SoundGeneralPage), typeof(Interfaces.Project.ISounds)),
            new MenuEntry("sound", "menu.soundslots", typeof(Views.Sound.SoudslotPage), typeof(Interfaces.Project.ISounds)),
            new MenuEntry("sound", "menu.soundfiles", typeof(Views.Sound.SoundfilesPage), typeof(Interfaces.Project.ISounds)),
            new MenuEntry("sound", "menu.soundFromMicrophone", typeof(Views.Sound.CreateSoundslotFromMicrophonePage), typeof(Interfaces.Project.ISounds)),
            new MenuEntry("sound", "menu.soundFromTemplate", typeof(Views.Sound.CreateSoundslotFromTemplatePage), typeof(Interfaces.Project.ISounds)),
            new MenuEntry("sound", "menu.soundslotPart", typeof(Views.Sound.SoundslotPartPage), typeof(Interfaces.Project.Sound.ISoundPitch)),
            new MenuEntry("sound", "menu.randomNoise", typeof(Views.Sound.RandomNoisePage), typeof(Interfaces.Project.Sound.ISoundRandomizer)),
            new MenuEntry("sound", "menu.soundLoadControl", typeof(Views.Sound.SoundLoadControlPage), typeof(Interfaces.Project.Sound.ILoadControl)),
            // throttle
            new MenuEntry("throttle", "menu.throttleLocomotive", typeof(Views.Throttle.ThrottleLocomotivePage), typeof(Interfaces.CommandStation.ICommandStation)),
            new MenuEntry("throttle", "menu.throttleCars", typeof(Views.Throttle.ThrottleCarsPage), typeof(Interfaces.CommandStation.IManagedCars)),
            new MenuEntry("throttle", "menu.throttleAnalog", typeof(Views.Throttle.ThrottleAnalogPage), typeof(Interfaces.CommandStation.IAnalogTrack)),
            new MenuEntry("throttle", "menu.throttleSusi", typeof(Views.Throttle.ThrottleSusiPage), typeof(Implementions.SolderaSmartProgrammer)),
            new MenuEntry("throttle", "menu.signalTower", typeof(Views.Throttle.SignalTowerPage), typeof(Interfaces.CommandStation.IManagedAccessories)),
            new MenuEntry("throttle", "menu.tester", typeof(Views.Throttle.TesterPage), typeof(Interfaces.CommandStation.ITester)),
            new MenuEntry("throttle", "menu.decoderdetails", typeof(Views.Throttle.DecoderdetailsPage), typeof(Interfaces.CommandStation.IDecoderDetails)),
            new MenuEntry("throttle", "menu.simulation", typeof(Views.Throttle.SimulationPage), typeof(Interfaces.Project.ISimulation)),
            // managedobjects
            new MenuEntry("managedobjects", "menu.cars", typeof(Views.ManagedObjects.CarListPage), typeof(Interfaces.CommandStation.IManagedCars)),
            new MenuEntry("managedobjects", "menu.accessories", typeof(Views.ManagedObjects.AccessoryListPage), typeof(Interfaces.CommandStation.IManagedAccessories)),
            // automaticmode
            new MenuEntry("automaticmode", "menu.automaticMode", typeof(Views.AutomaticMode.ScenarioPage), typeof(Implementions.SolderaSmartProgrammer)),
            new MenuEntry("automaticmode", "menu.sensors", typeof(Views.AutomaticMode.SensorsPage), typeof(Interfaces.CommandStation.IEquipmentSensors)),
            new MenuEntry("automaticmode", "menu.automaticModeInformation", typeof(Views.AutomaticMode.InformationPage), typeof(Interfaces.CommandStation.IAutomaticMode)),
            // common
            new MenuEntry("common", "menu.print", typeof(Views.Common.PdfPrintPage), typeof(Interfaces.Project.IPrint)),
            new MenuEntry("common", "menu.settingsPsp", typeof(Views.Common.SettingsPspPage), typeof(Implementions.SolderaSmartProgrammer)),
            // debugger
            new MenuEntry("debugger", "menu.update", typeof(Views.Debugger.FirmwarePage), typeof(Implementions.SolderaSmartProgrammer)),
            new MenuEntry("debugger", "menu.solderaSmartBoxCommand", typeof(Views.Debugger.SolderaSmartBoxCommandPage), typeof(Implementions.SolderaSmartBox)),
            new MenuEntry("debugger", "menu.solderaSmartBoxConfig", typeof(Views.Debugger.SolderaSmartBoxConfigPage), typeof(Implementions.EsuPlatform2Base)),
            new MenuEntry("debugger", "menu.log", typeof(Views.Debugger.Log), typeof(object)),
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
            // The destination is the group's first entry that matched, not its first entry in the
            // table. For an object that implements IEngineBase, the engine group opens
            // SpeedSettingsPage; for one that implements only IABC, it opens BrakeControlPage.
            LeftMenuItem item = group.First().ToLeftMenuItem(currentObject);
            // Replaces the entry's translated title with the group's own, looked up under the
            // prefixed key, for example group.engine. Main, Destination and Parameters stay those
            // of the entry.
            item.Title = Translation.GetTranslation("group." + group.Key);
            return item;
        });
    }

    /// <summary>
    /// One immutable row of Menu.Entries: every value comes from the constructor and is afterwards
    /// only read, by the filter in Menu.For and by ToLeftMenuItem.
    /// </summary>
    public class MenuEntry
    {
        /// <summary>
        /// Because isExpert is optional and stands before the params array, a call can pass page
        /// arguments only after writing isExpert out. A call without extra arguments gets an empty
        /// Parameters array, not null.
        /// </summary>
        public MenuEntry(string group, string title, Type page, Type objectType, bool isExpert = false, params object[] parameters)
        {
            Group = group;
            Title = title;
            Page = page;
            ObjectType = objectType;
            IsExpert = isExpert;
            Parameters = parameters;
        }

        /// <summary>
        /// Serves both as the grouping key in Menu.Groups and as the Main value of every item made
        /// from this entry.
        /// </summary>
        public string Group { get; }
        /// <summary>
        /// A translation key, not display text; ToLeftMenuItem translates it anew on each call.
        /// </summary>
        public string Title { get; }
        public Type Page { get; }
        /// <summary>
        /// Tested with Type.IsInstanceOfType, which is false for a null object, so a null current
        /// object gets no entries at all.
        /// </summary>
        public Type ObjectType { get; }
        /// <summary>
        /// Passed to the item unchanged; nothing in Menu filters on it.
        /// </summary>
        public bool IsExpert { get; }
        /// <summary>
        /// These values are appended after the current object only when the page type has a public
        /// constructor that takes at least one parameter; for the protocol configuration entry, for
        /// example, the item gets the current object followed by eConfigurationView.All. When every
        /// public constructor is parameterless, the item's Parameters is null and these values are
        /// dropped.
        /// </summary>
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
