using System;
using System.Collections.Generic;
using System.Linq;
using BrilaTor.Translation;
using PriteDor.Models;
using Xamarin.Forms;

namespace PriteDor.ViewModels
{
    /// <summary>
    /// MasterPage: the entries of one menu group for the current object, and the page shown beside
    /// them, which starts as the chosen item's page.
    /// </summary>
    public class MasterViewModel : BaseViewModel
    {
        /// <summary>
        /// The object whose menu is open; view models of pages built without an object read it.
        /// </summary>
        public static object OpenObject { get; set; }

        private ContentPage currentPage;
        private bool searchResultNotVisible = true;

        public MasterViewModel(object currentObject, string main, LeftMenuItem item)
        {
            CurrentObject = OpenObject = currentObject;
            Title = Translation.GetTranslation("group." + main);
            LeftMenuItems = Models.Menu.For(currentObject).Where(entry => entry.Group == main).Select(entry => entry.ToLeftMenuItem(currentObject)).ToList();
            foreach (LeftMenuItem leftMenuItem in LeftMenuItems)
            {
                leftMenuItem.IsActive = leftMenuItem.Destination == item.Destination;
            }
            CurrentPage = item.Task != null ? item.Task() : (ContentPage)Activator.CreateInstance(item.Destination, item.Parameters);
        }

        public object CurrentObject { get; }

        public List<LeftMenuItem> LeftMenuItems { get; }

        public ContentPage CurrentPage
        {
            get => currentPage;
            set => SetProperty(ref currentPage, value);
        }

        public bool SearchResultNotVisible
        {
            get => searchResultNotVisible;
            set => SetProperty(ref searchResultNotVisible, value);
        }
    }
}
