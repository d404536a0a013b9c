/*
 * Shows the translated license text in a scroll view, titled with the translated license menu
 * entry.
 */
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.Views.Common.Information
{
    public class LicensePage : ContentPage
    {
        public LicensePage()
        {
            Title = Translation.GetTranslation("menu.license");
            Content = new ScrollView { Content = new Label { Text = Translation.GetTranslation("text.license") } };
        }
    }
}
