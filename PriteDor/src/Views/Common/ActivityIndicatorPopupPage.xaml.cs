/*
 * Shows a busy popup whose message and cancel button follow a ShowHudEventArgs object. Assigning
 * the args copies its Message and CanCancel into the page's own notifying properties and
 * subscribes to its PropertyChanged, so later changes on the args reach the XAML bindings. The
 * page is its own binding context. A cancel click signals the args when cancelling is allowed and
 * always closes the popup.
 */
using BrilaTor.EventArgs;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityIndicatorPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        ShowHudEventArgs hudEventArgs;

        public ActivityIndicatorPopupPage()
        {
            BindingContext = this;
            InitializeComponent();
        }
 
        public ActivityIndicatorPopupPage(ShowHudEventArgs args) : this()
        {
            HudEventArgs = args;
        }

        public ShowHudEventArgs HudEventArgs
        {
            get
            {
                return hudEventArgs;
            }

            set
            {
                // The value must not be null, since its members are read at once.
                Message = value.Message;
                HasCancelButton = value.CanCancel;

                // Each assignment adds another handler to the given args object, and nothing here
                // removes it.
                value.PropertyChanged += (sender, e) =>
                {
                    switch (e.PropertyName)
                    {
                        // nameof(Message) yields "Message", which matches the args' property name.
                        case nameof(Message):
                            Message = value.Message;
                            break;
                        case nameof(ShowHudEventArgs.CanCancel):
                            HasCancelButton = value.CanCancel;
                            break;
                    }

                };
                hudEventArgs = value;
                OnPropertyChanged();
            }
        }

        private string message = string.Empty;
        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
                OnPropertyChanged();
            }
        }

        private bool hasCancelButton;

        public bool HasCancelButton { get => hasCancelButton; private set { hasCancelButton = value; OnPropertyChanged(); } }

        async void OnCancelCommandClicked(object sender, EventArgs args)
        {
            // HudEventArgs stays null when the parameterless constructor is used alone, hence the
            // check.
            if (HudEventArgs != null && HudEventArgs.CanCancel)
            {
                HudEventArgs.OnCanceled(new EventArgs());
            }
            // The popup is removed whether or not the cancel was signalled.
            await Application.Current.MainPage.Navigation.RemovePopupPageAsync(this);
        }
    }
}
