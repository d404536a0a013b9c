using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.CV
{
    /// <summary>
    /// Reads a CV, or a range of CVs such as "1-8", from the decoder on the station's track, and
    /// writes a value to it; the list shows the CVs known so far.
    /// </summary>
    public class ConfigurationVariableViewModel : ConfigurationVariablesViewModel
    {
        private string configurationVariableNumbers = string.Empty;
        private string configurationVariableValue = string.Empty;

        public ConfigurationVariableViewModel() : base(MasterViewModel.OpenObject)
        {
            Title = Translation.GetTranslation("menu.configurationVariables");
            ReadCvCommand = new Command(async () => await ForEach(async index => await Decoder.ReadConfigurationVariable(Page(index), Bank(index), index) != null, "error.cvNoAnswer"));
            WriteCvCommand = new Command(async () =>
            {
                // A CV holds one byte: anything else is refused before the decoder is asked.
                if (byte.TryParse(ConfigurationVariableValue, out byte value))
                    await ForEach(index => Decoder.WriteConfigurationVariable(Page(index), Bank(index), index, value), "error.cvNotWritten");
                else
                    Say("error.cvValueOutOfRange");
            });
        }

        public string ConfigurationVariableNumbers
        {
            get => configurationVariableNumbers;
            set => SetProperty(ref configurationVariableNumbers, value);
        }

        public string ConfigurationVariableValue
        {
            get => configurationVariableValue;
            set => SetProperty(ref configurationVariableValue, value);
        }

        public ICommand ReadCvCommand { get; }

        public ICommand WriteCvCommand { get; }

        /// <summary>
        /// Runs the action for each CV of the numbers given (NMRA's CV 1 to 1024) and names those
        /// for which it failed.
        /// </summary>
        private async Task ForEach(Func<ushort, Task<bool>> action, string failedKey)
        {
            string[] range = (ConfigurationVariableNumbers ?? string.Empty).Split('-');
            if (range.Length > 2 || !ushort.TryParse(range[0].Trim(), out ushort first) || !ushort.TryParse(range[range.Length - 1].Trim(), out ushort last) || first < 1 || first > last || last > 1024)
            {
                Say("error.cvNumberOutOfRange");
                return;
            }

            var failed = new List<ushort>();
            for (ushort index = first; index <= last; index++)
            {
                if (!await action(index))
                    failed.Add(index);
            }
            Say(failed.Count == 0 ? null : failedKey, failed.ToArray());
            ShowItems();
        }

        /// <summary>
        /// CVs above 256 lie on the page and bank last read or written to CV31 and CV32.
        /// </summary>
        private byte Page(ushort index) => index > 256 ? Decoder.GetConfigurationVariableStorage(0, 0, 31).Decoder ?? 0 : (byte)0;

        private byte Bank(ushort index) => index > 256 ? Decoder.GetConfigurationVariableStorage(0, 0, 32).Decoder ?? 0 : (byte)0;
    }
}
