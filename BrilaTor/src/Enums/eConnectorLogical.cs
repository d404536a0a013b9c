/*
 * Closed set of logical output names, each an eConnectorName with a fixed number; the private
 * constructor means no other instance can exist.
 */
namespace BrilaTor.Enums
{
    /// <summary>
    /// Logical decoder outputs. AUXn_P2 is 10 plus n, in step with the physical AUXn.
    /// </summary>
    public sealed class eConnectorLogical : eConnectorName
    {
        /// <summary>
        /// ABV1 to VolumeControl take 1 to 7, and 8 and 9 are unused, so the AUX group starts at
        /// 10.
        /// </summary>
        public static readonly eConnectorLogical ABV1 = new eConnectorLogical(1, nameof(ABV1));
        public static readonly eConnectorLogical ABV2 = new eConnectorLogical(2, nameof(ABV2));
        public static readonly eConnectorLogical ABV3 = new eConnectorLogical(3, nameof(ABV3));
        public static readonly eConnectorLogical Staging = new eConnectorLogical(4, nameof(Staging));
        public static readonly eConnectorLogical CROSS = new eConnectorLogical(5, nameof(CROSS));
        public static readonly eConnectorLogical Mute = new eConnectorLogical(6, nameof(Mute));
        public static readonly eConnectorLogical VolumeControl = new eConnectorLogical(7, nameof(VolumeControl));
        /// <summary>
        /// AUX0_P2 is 10, which has no match in the physical list, because physical AUX0 is split
        /// into AUX0_FRONT (1) and AUX0_REAR (2). AUX1_P2 to AUX8_P2 share 11 to 18 with physical
        /// AUX1 to AUX8.
        /// </summary>
        public static readonly eConnectorLogical AUX0_P2 = new eConnectorLogical(10, nameof(AUX0_P2));
        public static readonly eConnectorLogical AUX1_P2 = new eConnectorLogical(11, nameof(AUX1_P2));
        public static readonly eConnectorLogical AUX2_P2 = new eConnectorLogical(12, nameof(AUX2_P2));
        public static readonly eConnectorLogical AUX3_P2 = new eConnectorLogical(13, nameof(AUX3_P2));
        public static readonly eConnectorLogical AUX4_P2 = new eConnectorLogical(14, nameof(AUX4_P2));
        public static readonly eConnectorLogical AUX5_P2 = new eConnectorLogical(15, nameof(AUX5_P2));
        public static readonly eConnectorLogical AUX6_P2 = new eConnectorLogical(16, nameof(AUX6_P2));
        public static readonly eConnectorLogical AUX7_P2 = new eConnectorLogical(17, nameof(AUX7_P2));
        public static readonly eConnectorLogical AUX8_P2 = new eConnectorLogical(18, nameof(AUX8_P2));

        /// <summary>
        /// Unlike eConnectorPhysical, nothing here registers the instance, so a number cannot be
        /// turned back into one of these.
        /// </summary>
        private eConnectorLogical(int value, string name) : base(value, name)
        {
        }
    }
}
