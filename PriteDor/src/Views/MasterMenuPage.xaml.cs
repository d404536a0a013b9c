/*
 * Loads the menu's XAML, finds its search bar and lists by name, and passes each new search text
 * to SearchViewModel.SearchFor.
 */
using Xamarin.Forms;

namespace PriteDor.Views
{
    public partial class MasterMenuPage
    {
        private void InitializeComponent()
        {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(MasterMenuPage));
            SearchBarSearchTerm = this.FindByName<SearchBar>("SearchBarSearchTerm");
            ListViewSearchResult = this.FindByName<ListView>("ListViewSearchResult");
            ItemsListView = this.FindByName<ListView>("ItemsListView");
        }

        private void SearchBarSearchTerm_TextChanged(object sender, TextChangedEventArgs e)
        {
            SearchViewModel.SearchFor(e.NewTextValue);
        }
    }
}
