/*
 * Builds the decoder detail page: a new DecoderDetailViewModel becomes the binding context, an
 * update-decoder toolbar item gets its translated caption and click handler, and the view model's
 * property changes go to ViewModel_PropertyChanged.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.Information;
using Xamarin.Forms;

namespace PriteDor.Views.Information
{
    public partial class DecoderDetailPage
    {
        public DecoderDetailPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new DecoderDetailViewModel();
            ToolbarItemUpdate = new ToolbarItem { Text = Translation.GetTranslation("toolbar.updateDecoder") };
            ToolbarItemUpdate.Clicked += ToolbarItemUpdate_Clicked;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }
    }
}
