/*
 * Describes one entry of the information menu, which either names a page type to create or carries
 * a link to open. It tracks whether it is the active entry and derives its colors from that state,
 * using application resources.
 */
namespace PriteDor.Views.Common.Information
{
    using PriteDor.ViewModels;
    using System;
    using Xamarin.Forms;


    public class InfoMasterDetailPageMenuItem: BaseViewModel
    {
        public string TargetLink { get; set; } = string.Empty;

        public InfoMasterDetailPageMenuItem()
        {
            IsLoaded = true;
        }

        public Type TargetType { get; set; }

        private bool isActive;

        public bool IsActive
        {
            get => isActive;
            set
            {
                // Guard so that TextColor and BackgroundColor are re-notified only on an actual
                // change.
                if (isActive != value)
                {
                    SetProperty(ref isActive, value);
                    OnPropertyChanged("TextColor");
                    OnPropertyChanged("BackgroundColor");
                }
            }
        }

        /// <summary>
        /// Active and inactive entries swap the two resource colors. The keys must exist in
        /// Application.Current.Resources, or the indexer throws.
        /// </summary>
        public Color TextColor
        {
            get => IsActive ? (Color)Application.Current.Resources["BackgroundPrimary"] : (Color)Application.Current.Resources["LabelActive"];
        }

        public Color BackgroundColor
        {
            get => IsActive ? (Color)Application.Current.Resources["LabelActive"] : (Color)Application.Current.Resources["BackgroundPrimary"];
        }

        public bool IsChevronShown
        {
            // True only on iOS phones.
            get => Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Phone;
        }
    }
}
