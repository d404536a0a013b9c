using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BrilaTor.Translation;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace BrilaTor.Models.SolderaProductDatabase
{
    /// <summary>
    /// A scenario of a station's automatic mode: the sensor, locomotive and accessory slots it uses,
    /// its states, and how the user mapped the slots onto the layout ("sensor_k", "car_k",
    /// "car_k_inverted", "accessory_k", "accessory_k_inverted").
    /// </summary>
    public class AutomaticModeScenario
    {
        public TranslationDictionary Name { get; set; } = new TranslationDictionary();

        public AutomaticModeScenarioIcon Icon { get; set; }

        public IDictionary<string, object> Mapping { get; set; } = new Dictionary<string, object>();

        public IDictionary<ushort, TranslationDictionary> Sensors { get; set; } = new Dictionary<ushort, TranslationDictionary>();

        /// <summary>Sensor slots the scenario marks as used ("true") or not; a slot not listed is used.</summary>
        public IDictionary<ushort, string> UsedSensors { get; set; }

        public IDictionary<ushort, TranslationDictionary> Locomotives { get; set; } = new Dictionary<ushort, TranslationDictionary>();

        public IDictionary<ushort, TranslationDictionary> Accessories { get; set; } = new Dictionary<ushort, TranslationDictionary>();

        public IList<AutomaticModeScenarioState> States { get; set; } = new List<AutomaticModeScenarioState>();

        /// <summary>
        /// The scenarios the product server offers; none when it cannot be reached.
        /// </summary>
        public static async Task<List<AutomaticModeScenario>> GetAutomaticModeScenarios()
        {
            try
            {
                return JsonConvert.DeserializeObject<List<AutomaticModeScenario>>(Encoding.UTF8.GetString(await DataStore.ProductDatabase.GetBytes("automaticmodescenarios"))) ?? new List<AutomaticModeScenario>();
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException || e is JsonException)
            {
                return new List<AutomaticModeScenario>();
            }
        }

        public IEnumerable<int> GetLocomotiveIds()
        {
            return Locomotives.Keys.Select(k => (int)k);
        }

        public IEnumerable<int> GetAccessoryIds()
        {
            return Accessories.Keys.Select(k => (int)k);
        }

        /// <summary>
        /// The scenario as the station runs it: the sensor table (slot, sensor, inverted), the
        /// locomotive and accessory tables (slot, address high and low byte, inverted), each after
        /// its count, then the number of states and each state's commands after their length.
        /// </summary>
        public byte[] GetData(Dictionary<byte, KeyValuePair<byte, bool>> sensors, Dictionary<byte, KeyValuePair<ushort, bool>> locomotives, Dictionary<byte, KeyValuePair<ushort, bool>> accessories)
        {
            var data = new List<byte> { (byte)sensors.Count };
            foreach (var sensor in sensors.OrderBy(s => s.Key))
            {
                data.AddRange(new[] { sensor.Key, sensor.Value.Key, (byte)(sensor.Value.Value ? 1 : 0) });
            }

            foreach (var table in new[] { locomotives, accessories })
            {
                data.Add((byte)table.Count);
                foreach (var entry in table.OrderBy(e => e.Key))
                {
                    data.AddRange(new[] { entry.Key, (byte)(entry.Value.Key >> 8), (byte)entry.Value.Key, (byte)(entry.Value.Value ? 1 : 0) });
                }
            }

            data.Add((byte)States.Count);
            foreach (var state in States)
            {
                data.Add((byte)state.Data.Length);
                data.AddRange(state.Data);
            }

            return data.ToArray();
        }
    }

    /// <summary>One state of a scenario: its name and the commands the station runs in it, by slot.</summary>
    public class AutomaticModeScenarioState
    {
        public TranslationDictionary Name { get; set; } = new TranslationDictionary();

        public byte[] Data { get; set; } = new byte[0];
    }

    /// <summary>A scenario's picture.</summary>
    public class AutomaticModeScenarioIcon
    {
        public byte[] Data { get; set; }

        public ImageSource GetStreamImage()
        {
            return ImageSource.FromStream(() => new MemoryStream(Data));
        }
    }
}
