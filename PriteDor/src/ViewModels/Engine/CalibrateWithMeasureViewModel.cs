using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BrilaTor.Models.Cars.SolderaMeasureCar;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Engine
{
    /// <summary>
    /// The calibration of a loco's speed with a measure car: the cars found, the one chosen, the
    /// top speed wanted (km/h on the prototype) and the search's log.
    /// </summary>
    public class CalibrateWithMeasureViewModel : BaseViewModel
    {
        private int availableSmartMeasureCarsSelectedIndex;
        private SmartMeasureCar smartMeasureCar;
        private string editorLog = string.Empty;
        private string entrySpeedMax = "100";

        public CalibrateWithMeasureViewModel(object currentObject)
        {
            CurrentObject = currentObject;
            AvailableSmartMeasureCars.CollectionChanged += (sender, e) =>
            {
                OnPropertyChanged(nameof(HasSmartMeasureCars));
                OnPropertyChanged(nameof(SmartMeasureCarNames));
            };
        }

        public object CurrentObject { get; }

        public ObservableCollection<SmartMeasureCar> AvailableSmartMeasureCars { get; } = new ObservableCollection<SmartMeasureCar>();

        public bool HasSmartMeasureCars => AvailableSmartMeasureCars.Count > 0;

        /// <summary>
        /// The picker's entries: the first one stands for no car, then the cars found.
        /// </summary>
        public List<string> SmartMeasureCarNames => new[] { "-" }.Concat(AvailableSmartMeasureCars.Select(car => car.Connection.Name)).ToList();

        public int AvailableSmartMeasureCarsSelectedIndex
        {
            get => availableSmartMeasureCarsSelectedIndex;
            set => SetProperty(ref availableSmartMeasureCarsSelectedIndex, value);
        }

        public SmartMeasureCar SmartMeasureCar
        {
            get => smartMeasureCar;
            set => SetProperty(ref smartMeasureCar, value);
        }

        public string EntrySpeedMax
        {
            get => entrySpeedMax;
            set => SetProperty(ref entrySpeedMax, value);
        }

        public string EditorLog
        {
            get => editorLog;
            set => SetProperty(ref editorLog, value);
        }

        /// <summary>
        /// While shown, the cars found so far are listed and each car found joins them.
        /// </summary>
        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                SmartMeasureCar.SmartMeasureCarFound -= OnSmartMeasureCarFound;
                if (value)
                {
                    SmartMeasureCar.SmartMeasureCarFound += OnSmartMeasureCarFound;
                    foreach (var car in SmartMeasureCar.Instances)
                        Add(car);
                }
                base.IsLoaded = value;
            }
        }

        private void OnSmartMeasureCarFound(object sender, SmartMeasureCarFoundEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => Add(e.MeasureCar));
        }

        private void Add(SmartMeasureCar car)
        {
            if (!AvailableSmartMeasureCars.Contains(car))
                AvailableSmartMeasureCars.Add(car);
        }
    }
}
