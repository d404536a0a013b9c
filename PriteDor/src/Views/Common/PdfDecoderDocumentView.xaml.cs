/*
 * Shows a decoder document: it becomes the binding context, and the function-mapping grid is
 * filled in code with one row per function that drives outputs, logic functions or sounds. Each
 * row shows the function name, its on and off keys, the direction and driving conditions in
 * German, and a stacked list of what it triggers. Rows are added in the order of the document's
 * Functions list.
 */
using PriteDor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PdfDecoderDocumentView : ContentView, PdfDecoderDocument.IPdfDocumentView
    {
        private PdfDecoderDocument ViewModel
        {
            get;
        }

        /// <summary>
        /// Returns the element named Document, not the whole view, so callers get only the
        /// document's content.
        /// </summary>
        public View DocumentContent
        {
            get
            {
                return Document;
            }
        }

        public PdfDecoderDocumentView(PdfDecoderDocument pdfDocument)
        {
            // Sets the binding context before the XAML is loaded, so its bindings can resolve
            // against this document.
            BindingContext = ViewModel = pdfDocument;

            InitializeComponent();

            // Rows are filled from index 1, so row 0 is left free. p advances only for functions
            // that are shown, so no empty rows appear between them.
            ushort p = 1;

            foreach (PdfDecoderDocument.PdfDocumentFunctions f in ViewModel.Functions)
            {
                // A function with no connectors, logic functions or sounds gets no row.
                if (f.Connectors.Count > 0 ||
                    f.Logics.Count > 0 ||
                    f.Sounds.Count > 0)
                {
                    GridFunctionMapping.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

                    GridFunctionMapping.Children.Add(
                        new Label() { Text = f.Name },
                        0, p
                    );

                    // Builds the key text by prefixing "F". For example, KeysOn {0, 4} gives "F0,
                    // F4", and an empty list gives "F" alone.
                    GridFunctionMapping.Children.Add(
                        new Label() { Text = "F" + string.Join(", F", f.KeysOn) },
                        1, p
                    );
                    GridFunctionMapping.Children.Add(
                        new Label() { Text = "F" + string.Join(", F", f.KeysOff) },
                        2, p
                    );

                    // Shows "Rückwärts" for backward, "Vorwärts" for forward, and "-" for null or
                    // any other value.
                    GridFunctionMapping.Children.Add(
                        new Label() { Text = f.IsDirection == BrilaTor.Enums.eDirections.backward ? "Rückwärts" : f.IsDirection == BrilaTor.Enums.eDirections.forward ? "Vorwärts" : "-" },
                        3, p
                    );

                    GridFunctionMapping.Children.Add(
                        new Label() { Text = f.IsDriving == true ? "Fährt" : f.IsDriving == false ? "Steht" : "-" },
                        4, p
                    );

                    // Each group is added with its bold heading only when it is not empty, so the
                    // cell lists only what the function triggers.
                    StackLayout sl = new StackLayout() { Orientation = StackOrientation.Vertical };

                    if (f.Connectors.Count > 0)
                    {
                        sl.Children.Add(new Label() { Text = "Ausgänge", FontAttributes = FontAttributes.Bold });
                        // Connector and logic values are joined by their enum names, and sounds by
                        // their slot numbers.
                        sl.Children.Add(
                            new Label() { Text = string.Join(", ", f.Connectors) }
                        );
                    }
                    if (f.Logics.Count > 0)
                    {
                        sl.Children.Add(new Label() { Text = "Funktionen", FontAttributes = FontAttributes.Bold });
                        sl.Children.Add(
                            new Label() { Text = string.Join(", ", f.Logics) }
                        );
                    }
                    if (f.Sounds.Count > 0)
                    {
                        sl.Children.Add(new Label() { Text = "Sounds", FontAttributes = FontAttributes.Bold });
                        sl.Children.Add(
                            new Label() { Text = string.Join(", ", f.Sounds) }
                        );
                    }

                    GridFunctionMapping.Children.Add(sl,
                        5, p
                    );

                    p++;
                }
            }
        }
    }
}
