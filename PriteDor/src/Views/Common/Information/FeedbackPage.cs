/*
 * Shows the translated feedback text in a scrolling label, with the translated menu entry as the
 * page title.
 */
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.Views.Common.Information
{
    public class FeedbackPage : ContentPage
    {
        public FeedbackPage()
        {
            Title = Translation.GetTranslation("menu.feedback");
            Content = new ScrollView { Content = new Label { Text = Translation.GetTranslation("text.feedback") } };
        }
    }
}
