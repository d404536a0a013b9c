namespace BrilaTor.Models
{
    public static class SolderaProductInformation
    {
        /// <summary>
        /// Article number as printed on the product: the number, then the variant, e.g.
        /// "52412-3". Variant 0 is left out unless showZeroVariant is true.
        /// </summary>
        public static string FormatString(string articleNumber, int variant, bool showZeroVariant)
        {
            if (variant == 0 && !showZeroVariant)
            {
                return articleNumber;
            }
            return string.Format("{0}-{1}", articleNumber, variant);
        }
    }
}
