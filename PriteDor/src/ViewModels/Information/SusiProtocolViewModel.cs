using BrilaTor.Translation;
using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// The SUSI protocol settings, bound straight to the station or project.
    /// </summary>
    public class SusiProtocolViewModel : BaseViewModel
    {
        public SusiProtocolViewModel(object currentObject)
        {
            Susi = currentObject as ISusi;
            Title = Translation.GetTranslation("menu.susiProtocol");
        }

        public ISusi Susi { get; }
    }
}
