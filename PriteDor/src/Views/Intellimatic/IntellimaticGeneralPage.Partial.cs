/*
 * Loads the Intellimatic page's XAML at run time and opens a ProgramPage for a program picked from
 * its list, passing the view model's Intellimatic along.
 */
using PriteDor.Interfaces.Project;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.Intellimatic.IntellimaticGeneralPage.xaml", "src/Views/Intellimatic/IntellimaticGeneralPage.xaml", typeof(PriteDor.Views.Intellimatic.IntellimaticGeneralPage))]

namespace PriteDor.Views.Intellimatic
{
    public partial class IntellimaticGeneralPage
    {
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }

        private void ListViewPrograms_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Only a list item wrapping an IIntellimaticProgram opens a page. Clearing the
            // selection afterwards lets the same row be picked again; the null selection that this
            // raises falls through here.
            if ((e.SelectedItem as ViewModels.Intellimatic.ListItemViewModel)?.Item is IIntellimaticProgram program)
            {
                Navigation.PushAsync(new ProgramPage(ViewModel.Intellimatic, program));
                (sender as ListView).SelectedItem = null;
            }
        }
    }
}
