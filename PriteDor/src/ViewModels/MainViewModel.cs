using System.Collections.Generic;
using System.Linq;
using PriteDor.Models;

namespace PriteDor.ViewModels
{
    /// <summary>
    /// MainPage, the hub of a device or project: one item per menu group that the object has.
    /// </summary>
    public class MainViewModel : BaseViewModel
    {
        private bool searchResultNotVisible = true;

        public MainViewModel() : this(MasterViewModel.OpenObject)
        {
        }

        public MainViewModel(object currentObject)
        {
            CurrentObject = MasterViewModel.OpenObject = currentObject;
            Title = (currentObject as Models.Implementions.BaseCommandStation)?.CommandStation.Name ?? currentObject?.GetType().Name;
            Groups = Menu.Groups(currentObject).ToList();
        }

        public object CurrentObject { get; }

        public List<LeftMenuItem> Groups { get; }

        public bool SearchResultNotVisible
        {
            get => searchResultNotVisible;
            set => SetProperty(ref searchResultNotVisible, value);
        }
    }
}
