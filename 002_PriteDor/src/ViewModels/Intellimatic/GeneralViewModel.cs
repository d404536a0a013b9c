using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.Intellimatic
{
    /// <summary>
    /// The Intellimatic of a decoder or project: on or off, and its programs.
    /// </summary>
    public class GeneralViewModel : BaseViewModel
    {
        public GeneralViewModel(IIntellimatic currentObject)
        {
            Intellimatic = currentObject;
        }

        public IIntellimatic Intellimatic { get; }

        public IIntellimaticProgram[] Programs => Intellimatic.GetIntellimaticPrograms();
    }
}
