namespace PriteDor.Views.Common
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Xml.Linq;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation (Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	[XamlFilePath ("TextPopupPage.xaml")]
	public partial class TextPopupPage : global::Rg.Plugins.Popup.Pages.PopupPage, INotifyPropertyChanged
	{
		public BrilaTor.EventArgs.ShowHudEventArgs hudEventArgs;

        public TextPopupPage()
        {
            BindingContext = this;
            InitializeComponent();
        }

        public TextPopupPage(BrilaTor.EventArgs.ShowHudEventArgs args)
        {
            BindingContext = this;
            InitializeComponent();
            HudEventArgs = args;
        }

        public BrilaTor.EventArgs.ShowHudEventArgs HudEventArgs
        {
            get { return hudEventArgs; }
            set
            {
                Message = value.Message;
                value.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(value.Message))
                    {
                        Message = value.Message;
                    }
                };

                hudEventArgs = value;
                OnPropertyChanged(nameof(HudEventArgs));
            }
        }

        private string message = string.Empty;

        public string Message
        {
            get { return message; }
            set
            {
                message = value;
                OnPropertyChanged(nameof(Message));
            }
        }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.Frame FrameContainer;

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.Label LabelMessage;

		private void __InitComponentRuntime()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(TextPopupPage));
			FrameContainer = this.FindByName<global::Xamarin.Forms.Frame>("FrameContainer");
			LabelMessage = this.FindByName<global::Xamarin.Forms.Label>("LabelMessage");
		}
	}
}
