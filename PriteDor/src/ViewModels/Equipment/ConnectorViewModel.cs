/*
 * Edits one output of the current object through reflection: the view-model properties read and
 * write IConnector properties of the same name on the selected connector. The selected connector
 * is held by reference and its index is derived from it; changing the index re-raises every
 * property that reads the connector. The output's type is a set of boolean flags, and the type
 * setter leaves only one of the offered ones set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BrilaTor.Enums;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.Equipment
{
    /// <summary>
    /// ConnectorPage: one output of the decoder or project, its type and effects. Without a
    /// connector name (None) the output is picked on the page.
    /// </summary>
    public class ConnectorViewModel : BaseViewModel
    {
        /// <summary>
        /// Each name forms two IConnector property names, e.g. Light gives HasConnectorTypeLight
        /// and IsConnectorTypeLight, so both must exist for every entry.
        /// </summary>
        private static readonly string[] Types = { "Off", "Logic", "Susi", "Coupling", "Light", "Motor", "Servo", "Steam" };
        private IConnector connector;

        public ConnectorViewModel(object currentObject, eConnectorPhysical connectorName)
        {
            Title = Translation.GetTranslation("menu.connector");
            Connectors = (currentObject as IConnectors)?.GetConnectors() ?? new IConnector[0];
            IsConnectorSelectable = connectorName == eConnectorPhysical.None;
            // Starts on the first output when the page picks it; otherwise on the named one. A
            // name not found gives -1, which equals the derived index of no connector, so the
            // setter returns and nothing is selected.
            ConnectorIndex = IsConnectorSelectable ? 0 : Array.FindIndex(Connectors, c => c.Name == connectorName);
            ConnectorNames = Connectors.Select(c => c.Name.ToString()).ToList();
        }

        public IConnector[] Connectors { get; }

        public List<string> ConnectorNames { get; }

        public bool IsConnectorSelectable { get; }

        public int ConnectorIndex
        {
            // -1 while no connector is selected.
            get => Array.IndexOf(Connectors, connector);
            set
            {
                if (value == ConnectorIndex)
                    return;
                // An index outside the array, e.g. 0 with no outputs, leaves no connector
                // selected.
                connector = value >= 0 && value < Connectors.Length ? Connectors[value] : null;
                foreach (var name in new[] { nameof(ConnectorIndex), nameof(Connector), nameof(ConnectorTypes), nameof(ConnectorType), nameof(LightEffect), nameof(TurnOnEffect), nameof(Dim1), nameof(ExtendedBlinkGeneratorIndex) })
                    OnPropertyChanged(name);
            }
        }

        public IConnector Connector => connector;

        /// <summary>
        /// The types this output can take.
        /// </summary>
        public List<string> ConnectorTypes => Types.Where(type => Get<bool>("HasConnectorType" + type)).ToList();

        /// <summary>
        /// An output is of one type: setting one clears the others.
        /// </summary>
        public string ConnectorType
        {
            // The first offered type whose flag is set; null when none is.
            get => ConnectorTypes.FirstOrDefault(type => Get<bool>("IsConnectorType" + type));
            set
            {
                if (connector == null || value == null || value == ConnectorType)
                    return;
                // Only offered types are cleared; flags of types not offered are left as they are.
                foreach (var type in ConnectorTypes.Where(type => type != value))
                    typeof(IConnector).GetProperty("IsConnectorType" + type).SetValue(connector, false);
                typeof(IConnector).GetProperty("IsConnectorType" + value).SetValue(connector, true);
                OnPropertyChanged();
            }
        }

        public List<eConnectorEffect> Effects { get; } = Enum.GetValues(typeof(eConnectorEffect)).Cast<eConnectorEffect>().ToList();

        public eConnectorEffect LightEffect { get => Get<eConnectorEffect>(); set => Set(value); }

        public byte TurnOnEffect { get => Get<byte>(); set => Set(value); }

        public byte Dim1 { get => Get<byte>(); set => Set(value); }

        /// <summary>
        /// The blink generator the output follows.
        /// </summary>
        public byte ExtendedBlinkGeneratorIndex { get => Get<byte>(); set => Set(value); }

        private T Get<T>([CallerMemberName] string property = null)
        {
            // The caller's member name is the property read, so LightEffect, TurnOnEffect, Dim1
            // and ExtendedBlinkGeneratorIndex must match IConnector names exactly; with no
            // connector the default, e.g. 0, comes back.
            return connector == null ? default(T) : (T)typeof(IConnector).GetProperty(property).GetValue(connector);
        }

        /// <summary>
        /// Writes a changed value only: the page's bindings hand back the values they show.
        /// </summary>
        private void Set<T>(T value, [CallerMemberName] string property = null)
        {
            // Equals compares boxed values, so equal bytes or enum values count as unchanged.
            if (connector == null || Equals(Get<T>(property), value))
                return;
            typeof(IConnector).GetProperty(property).SetValue(connector, value);
            OnPropertyChanged(property);
        }
    }
}
