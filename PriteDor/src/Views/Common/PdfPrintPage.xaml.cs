using PriteDor.Models;
using PriteDor.Models.Implementions;

[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.Common.PdfPrintPage.xaml", "src/Views/Common/PdfPrintPage.xaml", typeof(PriteDor.Views.Common.PdfPrintPage))]

namespace PriteDor.Views.Common
{
    public partial class PdfPrintPage
    {
        /// <summary>
        /// The decoder sheet of a project or decoder, ready to print.
        /// </summary>
        public PdfPrintPage(Interfaces.Project.IPrint print) : this(Sheet(print))
        {
        }

        /// <summary>
        /// The sheet's view moves into this page, so the page gives it the sheet to bind to.
        /// </summary>
        private PdfPrintPage(PdfDecoderDocument document) : this(new PdfDecoderDocumentView(document))
        {
            BindingContext = document;
            Title = BrilaTor.Translation.Translation.GetTranslation("menu.print");
        }

        /// <summary>
        /// A project's sheet is its decoder's with the project's name, address and mappings.
        /// </summary>
        private static PdfDecoderDocument Sheet(Interfaces.Project.IPrint print)
        {
            if (!(print is ProjectFile project))
                return ((BaseDecoder)print).PreparePdfDocument();
            DecoderInformationDocument document = project.DecoderInternal.PreparePdfDocument();
            document.Name = project.RailComLocomotiveName ?? string.Empty;
            document.Address = project.HasLongDccAddress ? project.LongDccAddress : project.ShortDccAddress;
            document.Functions.Clear();
            BaseDecoder.AddFunctions(document, project.GetFunctionMappings());
            return document;
        }

        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
