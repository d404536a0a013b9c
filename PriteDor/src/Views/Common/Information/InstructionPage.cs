/*
 * Shows the translated instruction text in a scroll view, titled with the translated instruction
 * menu entry.
 */
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.Views.Common.Information
{
    public class InstructionPage : ContentPage
    {
        public InstructionPage()
        {
            Title = Translation.GetTranslation("menu.instruction");
            Content = new ScrollView { Content = new Label { Text = Translation.GetTranslation("text.instruction") } };
        }
    }
}
