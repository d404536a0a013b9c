/*
 * Probes every configured programmer address in parallel by opening and closing a connection, and
 * raises the static SolderaSmartProgrammerFound event for each programmer that answers. Starting a
 * round cancels the previous one, so a late answer from an older round is not reported.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public partial class SolderaSmartProgrammer
    {
        private static CancellationTokenSource discovery;

        /// <summary>The firmware id of the programmer's own firmware on the product server.</summary>
        public static string SolderaSmartProgrammerSoftwareId { get; } = "SolderaSmartProgrammer";

        public static event EventHandler<SolderaSmartProgrammerFoundEventArgs> SolderaSmartProgrammerFound;

        /// <summary>Asks each host:port in the setting SolderaSmartProgrammerAddresses and raises SolderaSmartProgrammerFound for each programmer that answers.</summary>
        public static void DiscoverSolderaSmartProgrammer()
        {
            DiscoverSolderaSmartProgrammerStop();
            // running keeps this round's source, so each probe checks its own round even after the
            // field is replaced.
            var running = discovery = new CancellationTokenSource();
            string addresses = App.GetSetting("SolderaSmartProgrammerAddresses", string.Empty) ?? string.Empty;
            // For example, "a:1; ;b:2" gives two probes, and an unset setting gives none.
            foreach (string address in addresses.Split(';').Select(a => a.Trim()).Where(a => a.Length > 0))
            {
                // Probes are not awaited; the event arrives on a pool thread, in any order, with a
                // programmer already closed.
                var probeTask = Task.Run(async () =>
                {
                    var solderaSmartProgrammer = new SolderaSmartProgrammer(address);
                    bool answered = await solderaSmartProgrammer.Open().ConfigureAwait(false);
                    solderaSmartProgrammer.Close();
                    if (answered && !running.IsCancellationRequested)
                    {
                        SolderaSmartProgrammerFound?.Invoke(null, new SolderaSmartProgrammerFoundEventArgs(solderaSmartProgrammer));
                    }
                });
            }
        }

        /// <summary>
        /// Only stops reporting; the token is not passed to Open, so running probes still finish.
        /// </summary>
        public static void DiscoverSolderaSmartProgrammerStop()
        {
            discovery?.Cancel();
        }
    }
}
