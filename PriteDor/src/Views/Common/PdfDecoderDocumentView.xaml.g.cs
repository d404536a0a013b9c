namespace PriteDor.Views.Common
{
	using System.CodeDom.Compiler;
	using System.Xml.Linq;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlFilePath ("PdfDecoderDocumentView.xaml")]
	public partial class PdfDecoderDocumentView : global::Xamarin.Forms.ContentView
	{
		
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.Grid Document;

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.Grid GridFunctionMapping;

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.Grid GridSounds;

        public PdfDecoderDocumentView(PriteDor.Models.DecoderInformationDocument pdfDocument)
        {
            BindingContext = ViewModel = pdfDocument;
            InitializeComponent();

            foreach (var functionElement in ViewModel.Functions)
            {
            }
        }

		private void __InitComponentRuntime()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(PdfDecoderDocumentView));
			Document = this.FindByName<global::Xamarin.Forms.Grid>("Document");
			GridFunctionMapping = this.FindByName<global::Xamarin.Forms.Grid>("GridFunctionMapping");
			GridSounds = this.FindByName<global::Xamarin.Forms.Grid>("GridSounds");
		}
	}
}
