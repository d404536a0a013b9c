/*
 * Shows the translated about text in a scrolling label, with the translated menu entry as the page
 * title.
 */
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.Views.Common.Information
{
    public class AboutSolderaPage : ContentPage
    {
        public AboutSolderaPage()
        {
            Title = Translation.GetTranslation("menu.aboutSoldera");
            Content = new ScrollView { Content = new Label { Text = Translation.GetTranslation("text.aboutSoldera") } };
        }
    }
}
