/*
 * Shows a tools page whose nested ViewModel offers three two-way converters: a long address
 * against its CV17/CV18 pair, a manufacturer id against a looked-up name, and a production date
 * against four CV values, CV269 to CV272. Each setter stores its value and recomputes the paired
 * values only while IsLoaded is true, which the page sets in OnAppearing and clears in
 * OnDisappearing. Outside that window writes are dropped but change notifications still go out, so
 * bound controls read back the stored values. Derived values are written to the backing fields,
 * not through their setters, so the setters do not call one another. Conversion and lookup errors
 * are swallowed, leaving earlier values in place, and a command shows a warning before opening the
 * direct firmware update page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common.Information
{
    /// <summary>
    /// Programm-Funktionen-Seite.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToolsPage : ContentPage
    {
        /// <summary>
        /// Gibt das verwendete ViewModel zurück.
        /// </summary>
        public ToolsViewModel ViewModel { get; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ToolsPage()
        {
            // PageModel erstellen
            BindingContext = ViewModel = new ToolsViewModel();

            // The ViewModel constructor has already filled the production date CVs from the
            // current time and looked up the manufacturer name, so the controls show these values
            // on first binding.
            InitializeComponent();
        }

        /// <summary>
        /// Virtuelle Funktion: OnAppearing
        /// </summary>
        protected override void OnAppearing()
        {
            // Elternfunktion aufrufen
            base.OnAppearing();

            // Opens the setters: from here on, edits in the converter fields are stored and
            // converted.
            ViewModel.IsLoaded = true;
        }

        /// <summary>
        /// Virtuelle Funktion: OnDisappearing
        /// </summary>
        protected override void OnDisappearing()
        {
            // Closes the setters again, so any write arriving after this point is dropped until
            // the page appears again.
            ViewModel.IsLoaded = false;

            // Elternfunktion aufrufen
            base.OnDisappearing();
        }

        /// <summary>
        /// Klasse: PageModel
        /// </summary>
        public class ToolsViewModel : ViewModels.BaseViewModel
        {
            /// <summary>
            /// Privates Objekt: LongAddressCalculatorAddress
            /// </summary>
            private int longAddressCalculatorAddress = 151;

            /// <summary>
            /// Privates Objekt: LongAddressCalculatorCV17
            /// </summary>
            private int longAddressCalculatorCV17 = 192;

            /// <summary>
            /// Privates Objekt: LongAddressCalculatorCV18
            /// </summary>
            private int longAddressCalculatorCV18 = 151;

            /// <summary>
            /// Privates Objekt: ManufacturerId
            /// </summary>
            private int manufacturerId = 162;

            /// <summary>
            /// Privates Objekt: ManufacturerName
            /// </summary>
            private string manufacturerName = string.Empty;

            /// <summary>
            /// Privates Objekt: ProductionDateCV269
            /// </summary>
            private int productionDateCV269 = 128;

            /// <summary>
            /// Privates Objekt: ProductionDateCV270
            /// </summary>
            private int productionDateCV270 = 128;

            /// <summary>
            /// Privates Objekt: ProductionDateCV271
            /// </summary>
            private int productionDateCV271 = 128;

            /// <summary>
            /// Privates Objekt: ProductionDateCV272
            /// </summary>
            private int productionDateCV272 = 128;

            /// <summary>
            /// Privates Objekt: ProductionDateValue
            /// </summary>
            private DateTime productionDateValue = DateTime.Now;

            /// <summary>
            /// Privates Objekt: ProductionDateMinimum
            /// </summary>
            private DateTime productionDateMinimum = new DateTime(2000, 01, 01);

            /// <summary>
            /// Privates Objekt: ProductionDateMaximum
            /// </summary>
            private DateTime productionDateMaximum = new DateTime(2900, 12, 31);

            /// <summary>
            /// Konstruktor
            /// </summary>
            public ToolsViewModel()
            {
                // Titel
                Title = BrilaTor.Translation.Translation.GetTranslation("title.tools");

                // Created in the constructor because the property is get-only; the command runs
                // without a parameter.
                UpdateFirmwareCommand = new Command(OnUpdateFirmwareCommand);

                // A failing lookup is swallowed, which leaves ManufacturerName at its initial
                // value.
                try
                {
                    // Herstellername abfragen
                    BrilaTor.Models.DataStore.NmraManufacturer manufacturer = BrilaTor.Helpers.AsyncHelpers.RunSync(async () =>
                    {
                        // The async lookup goes through RunSync so its result is available before
                        // the constructor continues; ManufacturerId here returns the field's
                        // initial value.
                        return await BrilaTor.Models.DataStore.NmraManufacturer.GetNmraManufacturer(ManufacturerId);
                    });


                    // A null result shows a dash; otherwise name and country are joined, so Name A
                    // and Country B give "A, B". The assignment goes through the ManufacturerName
                    // setter, which is not guarded by IsLoaded and therefore works during
                    // construction.
                    ManufacturerName = (manufacturer == null) ? "-" :  string.Format("{0}, {1}", manufacturer.Name, manufacturer.Country);
                }
                catch (Exception)
                {
                }

                // Converts the initial production date, the current time, into four bytes; the
                // fields are assigned directly because the setters would ignore values while
                // IsLoaded is still false.
                try
                {
                    // Datum konvertieren
                    byte[] convertValues = BrilaTor.Helpers.RailCom.ProductionDateConverter(ProductionDateValue);
                    // Array elements 0 to 3 map in order to CV269, CV270, CV271 and CV272; if the
                    // conversion throws, or the array is too short, the remaining fields keep
                    // their earlier values.
                    productionDateCV269 = convertValues[0];
                    productionDateCV270 = convertValues[1];
                    productionDateCV271 = convertValues[2];
                    productionDateCV272 = convertValues[3];
                }
                catch (Exception)
                {
                }
            }


            /// <summary>
            /// Schnittstelle: LongAddressCalculatorAddress
            /// </summary>
            public int LongAddressCalculatorAddress
            {
                get { return longAddressCalculatorAddress; }
                set
                {
                    // Writes while IsLoaded is false are discarded, but the three notifications
                    // below still fire, so bound controls refresh to the stored values instead of
                    // keeping what was typed.
                    if (IsLoaded)
                    {
                        longAddressCalculatorAddress = value;
                        // The address is cast to ushort before conversion; the returned pair
                        // carries the CV17 value as Key and the CV18 value as Value, written to
                        // the fields directly so the CV setters do not recompute the address.
                        KeyValuePair<byte, byte> convertValues = BrilaTor.Models.Abstracts.iDecoder.ConvertLongAddress((ushort)LongAddressCalculatorAddress);
                        longAddressCalculatorCV17 = convertValues.Key;
                        longAddressCalculatorCV18 = convertValues.Value;
                    }

                    // All three values are announced because one edit can change all of them.
                    OnPropertyChanged(nameof(LongAddressCalculatorAddress));
                    OnPropertyChanged(nameof(LongAddressCalculatorCV17));
                    OnPropertyChanged(nameof(LongAddressCalculatorCV18));
                }
            }

            /// <summary>
            /// Schnittstelle: LongAddressCalculatorCV17
            /// </summary>
            public int LongAddressCalculatorCV17
            {
                get { return longAddressCalculatorCV17; }
                set
                {
                    if (IsLoaded)
                    {
                        longAddressCalculatorCV17 = value;
                        // Uses the just-stored CV17 with the unchanged CV18; both int fields are
                        // cast to byte for the conversion.
                        longAddressCalculatorAddress = BrilaTor.Models.Abstracts.iDecoder.ConvertLongAddress((byte)LongAddressCalculatorCV17, (byte)LongAddressCalculatorCV18);
                    }
                    OnPropertyChanged(nameof(LongAddressCalculatorAddress));
                    OnPropertyChanged(nameof(LongAddressCalculatorCV17));
                    OnPropertyChanged(nameof(LongAddressCalculatorCV18));
                }
            }

            /// <summary>
            /// Schnittstelle: LongAddressCalculatorCV18
            /// </summary>
            public int LongAddressCalculatorCV18
            {
                get { return longAddressCalculatorCV18; }
                set
                {
                    if (IsLoaded)
                    {
                        longAddressCalculatorCV18 = value;
                        // Mirror of the CV17 setter: the address comes from the unchanged CV17 and
                        // the new CV18.
                        longAddressCalculatorAddress = BrilaTor.Models.Abstracts.iDecoder.ConvertLongAddress((byte)LongAddressCalculatorCV17, (byte)LongAddressCalculatorCV18);
                    }
                    OnPropertyChanged(nameof(LongAddressCalculatorAddress));
                    OnPropertyChanged(nameof(LongAddressCalculatorCV17));
                    OnPropertyChanged(nameof(LongAddressCalculatorCV18));
                }
            }

            /// <summary>
            /// Schnittstelle: ManufacturerId
            /// </summary>
            public int ManufacturerId
            {
                get 
                {
                    return manufacturerId;
                }
                set
                {
                    // The id is stored before the lookup because the lookup reads it back through
                    // the getter.
                    if (IsLoaded)
                    {
                        manufacturerId = value;

                        try
                        {
                            // Herstellername abfragen
                            BrilaTor.Models.DataStore.NmraManufacturer manufacturer = BrilaTor.Helpers.AsyncHelpers.RunSync(async () =>
                            {
                                return await BrilaTor.Models.DataStore.NmraManufacturer.GetNmraManufacturer(ManufacturerId);
                            });


                            // Same formatting as in the constructor; a failing lookup leaves the
                            // previous name in place.
                            ManufacturerName = (manufacturer == null) ? "-" : string.Format("{0}, {1}", manufacturer.Name, manufacturer.Country);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    
                    // Only the id is announced here; the name is assigned through its own setter,
                    // which calls SetProperty.
                    OnPropertyChanged(nameof(ManufacturerId));
                }
            }

            /// <summary>
            /// Schnittstelle: ManufacturerName
            /// </summary>
            public string ManufacturerName
            {
                get { return manufacturerName; }
                // Not guarded by IsLoaded, unlike the other setters, which lets the constructor
                // and the ManufacturerId setter assign the name at any time.
                set { SetProperty(ref manufacturerName, value, nameof(ManufacturerName)); }
            }

            /// <summary>
            /// Schnittstelle: ProductionDateCV269
            /// </summary>
            public int ProductionDateCV269
            {
                get { return productionDateCV269; }
                set
                {
                    if (IsLoaded)
                    {
                        // Stores the new value and rebuilds the date from all four fields; if the
                        // conversion throws, this CV keeps the new value while productionDateValue
                        // keeps the old date.
                        productionDateCV269 = value;

                        try
                        {
                            // Datum konvertieren
                            productionDateValue = BrilaTor.Helpers.RailCom.ProductionDateConverter((byte)ProductionDateCV269, (byte)ProductionDateCV270, (byte)ProductionDateCV271, (byte)ProductionDateCV272);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // All four CVs and the date are announced because a change to any one of them
                    // can move the date.
                    OnPropertyChanged(nameof(ProductionDateCV269));
                    OnPropertyChanged(nameof(ProductionDateCV270));
                    OnPropertyChanged(nameof(ProductionDateCV271));
                    OnPropertyChanged(nameof(ProductionDateCV272));
                    OnPropertyChanged(nameof(ProductionDateValue));
                }
            }

            /// <summary>
            /// Schnittstelle: ProductionDateCV270
            /// </summary>
            public int ProductionDateCV270
            {
                get { return productionDateCV270; }
                set
                {
                    if (IsLoaded)
                    {
                        // Same steps as in the CV269 setter, with CV270 as the changed value.
                        productionDateCV270 = value;

                        try
                        {
                            // Datum konvertieren
                            productionDateValue = BrilaTor.Helpers.RailCom.ProductionDateConverter((byte)ProductionDateCV269, (byte)ProductionDateCV270, (byte)ProductionDateCV271, (byte)ProductionDateCV272);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    OnPropertyChanged(nameof(ProductionDateCV269));
                    OnPropertyChanged(nameof(ProductionDateCV270));
                    OnPropertyChanged(nameof(ProductionDateCV271));
                    OnPropertyChanged(nameof(ProductionDateCV272));
                    OnPropertyChanged(nameof(ProductionDateValue));
                }
            }

            /// <summary>
            /// Schnittstelle: ProductionDateCV271
            /// </summary>
            public int ProductionDateCV271
            {
                get { return productionDateCV271; }
                set
                {
                    if (IsLoaded)
                    {
                        // Same steps as in the CV269 setter, with CV271 as the changed value.
                        productionDateCV271 = value;

                        try
                        {
                            // Datum konvertieren
                            productionDateValue = BrilaTor.Helpers.RailCom.ProductionDateConverter((byte)ProductionDateCV269, (byte)ProductionDateCV270, (byte)ProductionDateCV271, (byte)ProductionDateCV272);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    OnPropertyChanged(nameof(ProductionDateCV269));
                    OnPropertyChanged(nameof(ProductionDateCV270));
                    OnPropertyChanged(nameof(ProductionDateCV271));
                    OnPropertyChanged(nameof(ProductionDateCV272));
                    OnPropertyChanged(nameof(ProductionDateValue));
                }
            }

            /// <summary>
            /// Schnittstelle: ProductionDateCV272
            /// </summary>
            public int ProductionDateCV272
            {
                get { return productionDateCV272; }
                set
                {
                    if (IsLoaded)
                    {
                        // Same steps as in the CV269 setter, with CV272 as the changed value.
                        productionDateCV272 = value;

                        try
                        {
                            // Datum konvertieren
                            productionDateValue = BrilaTor.Helpers.RailCom.ProductionDateConverter((byte)ProductionDateCV269, (byte)ProductionDateCV270, (byte)ProductionDateCV271, (byte)ProductionDateCV272);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    OnPropertyChanged(nameof(ProductionDateCV269));
                    OnPropertyChanged(nameof(ProductionDateCV270));
                    OnPropertyChanged(nameof(ProductionDateCV271));
                    OnPropertyChanged(nameof(ProductionDateCV272));
                    OnPropertyChanged(nameof(ProductionDateValue));
                }
            }


            /// <summary>
            /// Schnittstelle: ProductionDateValue
            /// </summary>
            public DateTime ProductionDateValue
            {
                get { return productionDateValue; }
                set 
                {
                    // Reverse direction: the date is stored first and then split into the four CV
                    // fields, written directly so their setters do not convert back into the date.
                    if (IsLoaded)
                    {
                        productionDateValue = value;

                        try
                        {
                            // Datum konvertieren
                            byte[] convertValues = BrilaTor.Helpers.RailCom.ProductionDateConverter(ProductionDateValue);
                            // Element order matches the four-argument conversion in the CV
                            // setters: index 0 is CV269 and index 3 is CV272.
                            productionDateCV269 = convertValues[0];
                            productionDateCV270 = convertValues[1];
                            productionDateCV271 = convertValues[2];
                            productionDateCV272 = convertValues[3];
                        }
                        catch (Exception)
                        {
                        }
                    }
                    
                    OnPropertyChanged(nameof(ProductionDateCV269));
                    OnPropertyChanged(nameof(ProductionDateCV270));
                    OnPropertyChanged(nameof(ProductionDateCV271));
                    OnPropertyChanged(nameof(ProductionDateCV272));
                    OnPropertyChanged(nameof(ProductionDateValue));
                }
            }

            /// <summary>
            /// Schnittstelle: ProductionDateMinimum
            /// </summary>
            public DateTime ProductionDateMinimum { get { return productionDateMinimum; } }

            /// <summary>
            /// Schnittstelle: ProductionDateMaximum
            /// </summary>
            public DateTime ProductionDateMaximum { get { return productionDateMaximum; } }


            #region Commands

            /// <summary>
            /// Schnittstelle: UpdateFirmwareCommand
            /// </summary>
            public ICommand UpdateFirmwareCommand { get; }

            /// <summary>
            /// Funktion: OnUpdateFirmwareCommand
            /// </summary>
            private void OnUpdateFirmwareCommand()
            {
                // Posted to the main thread because it shows a dialog and navigates; the warning
                // has only an OK button, so the update page is pushed once the dialog closes, with
                // no way to cancel here.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Sicherheitsabfrage anzeigen
                    await Application.Current.MainPage.DisplayAlert(
                        BrilaTor.Translation.Translation.GetTranslation("dialog.emergencyUpdateWarnTitle"),
                        BrilaTor.Translation.Translation.GetTranslation("dialog.emergencyUpdateWarnMessage"),
                        BrilaTor.Translation.Translation.GetTranslation("dialog.ok"));

                    // Neue Seite starten
                    await Application.Current.MainPage.Navigation.PushAsync(new FirmwareUpdateDirectPage());
                });
            }

            #endregion
        }
    }
}
