using BrilaTor.Translation;
using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// The power-loss and energy-storage settings, bound straight to the decoder or project.
    /// </summary>
    public class PowerManagementViewModel : BaseViewModel
    {
        public PowerManagementViewModel(IPowerManagement powerManagement)
        {
            PowerManagement = powerManagement;
            Title = Translation.GetTranslation("menu.powerManagement");
        }

        public IPowerManagement PowerManagement { get; }
    }
}
