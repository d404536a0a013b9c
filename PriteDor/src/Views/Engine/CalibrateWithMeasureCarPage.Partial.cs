/*
 * Builds the measure-car calibration page around the object open in MasterViewModel. A new
 * CalibrateWithMeasureViewModel for that object becomes the binding context, and its property
 * changes go to ViewModel_PropertyChanged. Start, stop and measure-car search toolbar items get
 * translated captions. The search item calls SmartMeasureCar.Discover itself instead of going
 * through a page handler.
 */
using System;
using System.Threading;
using BrilaTor.Models.Cars.SolderaMeasureCar;
using BrilaTor.Translation;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Engine;
using Xamarin.Forms;

namespace PriteDor.Views.Engine
{
    public partial class CalibrateWithMeasureCarPage
    {
        /// <summary>
        /// The search's waits, in ms; a test runs them faster.
        /// </summary>
        public static Action<int> Sleep { get; set; } = Thread.Sleep;

        public CalibrateWithMeasureCarPage()
        {
            InitializeComponent();
            // The open object is read once, here; the page and its view model keep this one.
            CurrentObject = MasterViewModel.OpenObject;
            BindingContext = ViewModel = new CalibrateWithMeasureViewModel(CurrentObject);
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            ToolbarItemStart = new ToolbarItem { Text = Translation.GetTranslation("toolbar.start") };
            ToolbarItemStart.Clicked += ToolbarItemStart_Clicked;
            ToolbarItemStop = new ToolbarItem { Text = Translation.GetTranslation("toolbar.stop") };
            ToolbarItemStop.Clicked += ToolbarItemStop_Clicked;
            ToolbarItemMeasureCarSearch = new ToolbarItem { Text = Translation.GetTranslation("toolbar.measureCarSearch") };
            ToolbarItemMeasureCarSearch.Clicked += (sender, e) => SmartMeasureCar.Discover();
        }
    }
}
