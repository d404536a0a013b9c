/*
 * Supplies the flyout side of the information page: a list of menu entries bound to a nested view
 * model. The list is exposed through the public ListView field, so InfoMasterDetailPage can handle
 * selections and mark the active entry. The view model builds the entries once, with translated
 * titles, each pointing either at a page type to create or at a link to open. An extra tools entry
 * is added only when the stored interface mode is Expert.
 */
using BrilaTor.Translation;
using PriteDor.Enums;
using PriteDor.Models;
using PriteDor.ViewModels;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoMasterDetailPageMaster : ContentPage
    {
        /// <summary>
        /// Null until the constructor assigns MenuItemsListView after InitializeComponent.
        /// InfoMasterDetailPage reaches it through MasterPage in its own constructor to hook up
        /// selection.
        /// </summary>
        public ListView ListView;

        public class InfoMasterDetailPageMasterViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<InfoMasterDetailPageMenuItem> MenuItems { get; set; }

            /// <summary>
            /// Backing field for Title, empty until the constructor assigns the translated heading.
            /// </summary>
            string title = string.Empty;

            public InfoMasterDetailPageMasterViewModel()
            {
                // List order here is menu order. Titles are translated once, as plain strings, so
                // they do not follow a later language change. The first entry starts active to
                // match the page InfoMasterDetailPage shows first.
                MenuItems = new ObservableCollection<InfoMasterDetailPageMenuItem>(new[]
                {
                    new InfoMasterDetailPageMenuItem { Title = Translation.GetTranslation("menu.aboutSoldera", false), TargetType = typeof(AboutSolderaPage), IsActive = true },
                    new InfoMasterDetailPageMenuItem { Title = Translation.GetTranslation("menu.instruction", false), TargetType = typeof(InstructionPage) },
                    new InfoMasterDetailPageMenuItem { Title = Translation.GetTranslation("menu.instructionButtons", false), TargetType = typeof(InstructionButtonsPage) },
                    new InfoMasterDetailPageMenuItem { Title = Translation.GetTranslation("menu.privacyNotice", false), TargetLink = @"https://www.trainmodels.example/DE/index.php/de/datenschutz.html" },
                    new InfoMasterDetailPageMenuItem { Title = Translation.GetTranslation("menu.feedback", false), TargetType = typeof(FeedbackPage) },
                    new InfoMasterDetailPageMenuItem { Title = Translation.GetTranslation("menu.website", false), TargetLink = @"https://www.trainmodels.example" },
                    new InfoMasterDetailPageMenuItem { Title = Translation.GetTranslation("menu.webshop", false), TargetLink = @"https://www.trainmodels-shop.example" },
                    new InfoMasterDetailPageMenuItem { Title = Translation.GetTranslation("menu.license", false), TargetType = typeof(LicensePage)},
                });

                // The interface mode is read only when the view model is created, so a later mode
                // switch does not change this list.
                if (Datastore.ApplicationUserInterfaceMode == eUserInterfaceMode.Expert)
                {
                    MenuItems.Add(new InfoMasterDetailPageMenuItem { Title = Translation.GetTranslation("menu.tools", false), TargetType = typeof(ToolsPage) });
                }
                // Assigned through the property so that the change notification is raised.
                Title = Translation.GetTranslation("toolbar.information", false);
            }

            public string Title
            {
                get => title;
                set
                {
                    title = value;
                    OnPropertyChanged(nameof(Title));
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                // Nothing is raised until some binding has subscribed.
                if (PropertyChanged == null)
                    return;

                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public InfoMasterDetailPageMaster()
        {
            InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
            {
                // Hides the back button on this page on Android.
                NavigationPage.SetHasBackButton(this, false);
            }
            // Set after InitializeComponent, so the XAML-built list binds to MenuItems once the
            // context arrives.
            BindingContext = new InfoMasterDetailPageMasterViewModel();
            ListView = MenuItemsListView;
        }
    }
}
