/*
 * Debugger page for sending a single hand-built command to a SolderaSmartBox and showing its
 * reply. The constructor keeps the box that is passed in. The click handler turns the picker text
 * into a command type, sends it with the destination and parameter fields, waits for the reply and
 * writes the reply's message into the response editor.
 */
using System;
using Xamarin.Forms;


namespace PriteDor.Views.Debugger
{
    public partial class SolderaSmartBoxCommandPage : ContentPage
    {
        public BrilaTor.Models.CommandStations.Esu.SolderaSmartBox SolderaSmartBox { get; private set; }

        /// <summary>
        /// The box may be null, in which case clicking send does nothing.
        /// </summary>
        public SolderaSmartBoxCommandPage(BrilaTor.Models.CommandStations.Esu.SolderaSmartBox solderaSmartBox)
        {
            SolderaSmartBox = solderaSmartBox;

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private async void ButtonSendCommand_Clicked(object sender, EventArgs e)
        {
            if (SolderaSmartBox != null)
            {
                BrilaTor.Models.CommandStations.Esu.Platform2.iResponseMessage response = null;

                BrilaTor.Enums.eEsuPlatform2Commands command_type;
                // The picker text must match a case label exactly, for example "Query Objects"
                // gives QueryObjects. No selection (null) or any other text gives None, and that
                // command is still sent.
                switch (PickerCommandType.SelectedItem as string)
                {
                    case "Set":
                        command_type = BrilaTor.Enums.eEsuPlatform2Commands.Set;
                        break;
                    case "Query Objects":
                        command_type = BrilaTor.Enums.eEsuPlatform2Commands.QueryObjects;
                        break;
                    case "Create":
                        command_type = BrilaTor.Enums.eEsuPlatform2Commands.Create;
                        break;
                    case "Request":
                        command_type = BrilaTor.Enums.eEsuPlatform2Commands.Request;
                        break;
                    case "Release":
                        command_type = BrilaTor.Enums.eEsuPlatform2Commands.Release;
                        break;
                    case "Help":
                        command_type = BrilaTor.Enums.eEsuPlatform2Commands.Help;
                        break;
                    default:
                        command_type = BrilaTor.Enums.eEsuPlatform2Commands.None;
                        break;
                }

                // An empty or whitespace-only parameter is sent as null rather than as text.
                // Otherwise surrounding whitespace is trimmed, so "  list  " becomes "list". The
                // destination text is passed as typed.
                if (!string.IsNullOrWhiteSpace(EditorCommandParameter.Text))
                {
                    response = await SolderaSmartBox.SendCommand(command_type, EntryCommandDestination.Text, EditorCommandParameter.Text.Trim());
                }
                else
                {
                    response = await SolderaSmartBox.SendCommand(command_type, EntryCommandDestination.Text, null);
                }

                // Overwrites the previous reply, so only the latest command's message is shown.
                EditorResponse.Text = response.Message;
            }
        }
    }
}
