/*
 * Filters the open object's menu entries by a search term. SearchFor rebuilds SearchResults from
 * Menu.For on MasterViewModel.OpenObject and then sets SearchResultVisible. Both setters go
 * through SetProperty, so a bound list and its visibility change together.
 */
using System.Collections.Generic;
using System.Linq;
using PriteDor.Models;

namespace PriteDor.ViewModels
{
    /// <summary>
    /// Searches the menu entries of the object whose menu is open by their titles.
    /// </summary>
    public class SearchViewModel : BaseViewModel
    {
        private List<LeftMenuItem> searchResults = new List<LeftMenuItem>();
        private bool searchResultVisible;

        public List<LeftMenuItem> SearchResults
        {
            get => searchResults;
            private set => SetProperty(ref searchResults, value);
        }

        public bool SearchResultVisible
        {
            get => searchResultVisible;
            private set => SetProperty(ref searchResultVisible, value);
        }

        public void SearchFor(string term)
        {
            object currentObject = MasterViewModel.OpenObject;
            // A blank term gives an empty list. Otherwise each title is tested for the trimmed
            // term as a case-insensitive substring, so " pow " matches "Power".
            SearchResults = string.IsNullOrWhiteSpace(term) ? new List<LeftMenuItem>() : Menu.For(currentObject).Select(entry => entry.ToLeftMenuItem(currentObject)).Where(item => item.Title.IndexOf(term.Trim(), System.StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            SearchResultVisible = !string.IsNullOrWhiteSpace(term);
        }
    }
}
