/*
 * Defines the blink generator's on and off times as byte values, each paired with a
 * configuration-variable array, an upper bound, a multiplier and a factory reset, plus flags
 * telling callers whether each part exists.
 */
using BrilaTor.Enums;
using PriteDor.Models.Implementions;

namespace PriteDor.Interfaces.Project.Effects
{
    public interface IBlinkGenerator
    {
        bool HasBlinkGenerator { get; }

        byte BlinkGeneratorOnTime { get; set; }
        Models.ConfigurationVariable[] BlinkGeneratorOnTimeCv { get; }
        uint BlinkGeneratorOnTimeMaximum { get; }
        double BlinkGeneratorOnTimeMultiplier { get; }
        void BlinkGeneratorOnTimeFactoryReset();

        /// <summary>
        /// Callers should check this flag before using the off-time members below.
        /// </summary>
        bool HasBlinkGeneratorOffTime { get; }
        byte BlinkGeneratorOffTime { get; set; }
        Models.ConfigurationVariable[] BlinkGeneratorOffTimeCv { get; }
        uint BlinkGeneratorOffTimeMaximum { get; }
        double BlinkGeneratorOffTimeMultiplier { get; }
        void BlinkGeneratorOffTimeFactoryReset();
    }
}
