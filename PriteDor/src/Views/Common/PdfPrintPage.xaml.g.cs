namespace PriteDor.Views.Common
{
	using System;
	using System.CodeDom.Compiler;
	using System.Xml.Linq;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation (Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	[XamlFilePath ("PdfPrintPage.xaml")]
	public partial class PdfPrintPage : global::Xamarin.Forms.ContentPage
	{
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.StackLayout StackLayout1;

        public PdfPrintPage(Interfaces.Common.IPrintDocumentPdfView print)
        {
            InitializeComponent();
            StackLayout1.Children.Add(print.DocumentContent);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private async void ButtonPrint_Clicked(object sender, EventArgs e)
        {
            Interfaces.Common.IPrint code = DependencyService.Get<Interfaces.Common.IPrint>();
            if (code != null)
            {
                await code.PrintView(StackLayout1);
            }
        }

		private void __InitComponentRuntime()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(PdfPrintPage));
			StackLayout1 = this.FindByName<global::Xamarin.Forms.StackLayout>("StackLayout1");
		}
	}
}
