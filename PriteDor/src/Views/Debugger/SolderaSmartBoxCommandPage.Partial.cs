namespace PriteDor.Views.Debugger
{
    public partial class SolderaSmartBoxCommandPage
    {
        /// <summary>
        /// The console of the SmartBox whose menu is open.
        /// </summary>
        public SolderaSmartBoxCommandPage(Models.Implementions.SolderaSmartBox solderaSmartBox) : this(solderaSmartBox.CommandStation)
        {
        }
    }
}
