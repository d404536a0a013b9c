using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Translation;
using Xamarin.Forms;
using SolderaSmartProgrammer = PriteDor.Models.Implementions.SolderaSmartProgrammer;

namespace PriteDor.ViewModels.CV
{
    /// <summary>
    /// The CVs of a SUSI module on the programmer's SUSI port (NMRA's SUSI CVs 897 to 1024), read
    /// and written while SUSI power is on; CV1021 gives the bank shown.
    /// </summary>
    public class SusiConfigurationVariableViewModel : ConfigurationVariablesViewModel
    {
        private readonly Dictionary<ushort, byte> read = new Dictionary<ushort, byte>();

        public SusiConfigurationVariableViewModel() : base(MasterViewModel.OpenObject)
        {
            Title = Translation.GetTranslation("menu.susiConfigurationVariables");
            // The programmer is switched off the main thread; the page is the parameter.
            ToggleSusiStateCommand = new Command(_ => Task.Run(() => CurrentObject.IsSusiEnabled = !CurrentObject.IsSusiEnabled));
            ReadCvCommand = new Command(async () =>
            {
                read.Clear();
                for (ushort cv = 897; cv <= 1024; cv++)
                {
                    byte? value = await CurrentObject.CommandStation.SusiConfigurationVariableRead(cv);
                    if (value != null)
                        read[cv] = value.Value;
                }
                Say(read.Count == 0 ? "error.susiNoAnswer" : null);
                read.TryGetValue(1021, out byte bank);
                Show(read.OrderBy(entry => entry.Key).Select(entry => new Models.ConfigurationVariable(bank, entry.Key, entry.Value)).ToArray());
            });
            WriteCvCommand = new Command(async () =>
            {
                var failed = new List<ushort>();
                foreach (var row in Items.Where(row => row.Value != null && row.Value != read[row.Index.Value]))
                {
                    if (await CurrentObject.CommandStation.SusiConfigurationVariableWrite(row.Index.Value, row.Value.Value))
                        read[row.Index.Value] = row.Value.Value;
                    else
                        failed.Add(row.Index.Value);
                }
                Say(failed.Count == 0 ? null : "error.cvNotWritten", failed.ToArray());
            });
        }

        public new SolderaSmartProgrammer CurrentObject => (SolderaSmartProgrammer)base.CurrentObject;

        public bool IsSusiEnabled => CurrentObject.IsSusiEnabled;

        public ICommand ToggleSusiStateCommand { get; }

        /// <summary>
        /// Reads the module's CVs: those it answers are shown.
        /// </summary>
        public ICommand ReadCvCommand { get; }

        /// <summary>
        /// Writes the CVs whose value was changed since they were read.
        /// </summary>
        public ICommand WriteCvCommand { get; }
    }
}
