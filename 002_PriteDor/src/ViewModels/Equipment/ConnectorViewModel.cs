using System;
using System.Collections.Generic;
using System.Linq;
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
        private static readonly string[] Types = { "Off", "Logic", "Susi", "Coupling", "Light", "Motor", "Servo", "Steam" };
        private IConnector connector;

        public ConnectorViewModel(object currentObject, eConnectorPhysical connectorName)
        {
            Title = Translation.GetTranslation("menu.connector");
            Connectors = (currentObject as IConnectors)?.GetConnectors() ?? new IConnector[0];
            IsConnectorSelectable = connectorName == eConnectorPhysical.None;
            ConnectorIndex = IsConnectorSelectable ? 0 : Array.FindIndex(Connectors, c => c.Name == connectorName);
        }

        public IConnector[] Connectors { get; }

        public List<string> ConnectorNames => Connectors.Select(c => c.Name.ToString()).ToList();

        public bool IsConnectorSelectable { get; }

        public int ConnectorIndex
        {
            get => Array.IndexOf(Connectors, connector);
            set
            {
                Connector = value >= 0 && value < Connectors.Length ? Connectors[value] : null;
                OnPropertyChanged();
            }
        }

        public IConnector Connector
        {
            get => connector;
            private set
            {
                SetProperty(ref connector, value);
                OnPropertyChanged(nameof(ConnectorTypes));
                OnPropertyChanged(nameof(ConnectorType));
            }
        }

        /// <summary>
        /// The types this output can take.
        /// </summary>
        public List<string> ConnectorTypes => Types.Where(type => Get("HasConnectorType" + type)).ToList();

        /// <summary>
        /// An output is of one type: setting one clears the others.
        /// </summary>
        public string ConnectorType
        {
            get => ConnectorTypes.FirstOrDefault(type => Get("IsConnectorType" + type));
            set
            {
                if (connector == null || value == null)
                    return;
                foreach (var type in ConnectorTypes.Where(type => type != value))
                    typeof(IConnector).GetProperty("IsConnectorType" + type).SetValue(connector, false);
                typeof(IConnector).GetProperty("IsConnectorType" + value).SetValue(connector, true);
                OnPropertyChanged();
            }
        }

        public List<eConnectorEffect> Effects { get; } = Enum.GetValues(typeof(eConnectorEffect)).Cast<eConnectorEffect>().ToList();

        private bool Get(string property)
        {
            return connector != null && (bool)typeof(IConnector).GetProperty(property).GetValue(connector);
        }
    }
}
