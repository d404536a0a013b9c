/*
 * Exposes an IIntellimatic with its settings, looked up by name against the IIntellimatic
 * interface, and one list item per program. Each item's text is the translated program label, a
 * space and the program number, e.g. program 2 reads as the label followed by " 2".
 */
using System.Linq;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using PriteDor.ViewModels.Engine;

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
            Settings = new SettingsByName(currentObject, typeof(IIntellimatic));
            Programs = currentObject.GetIntellimaticPrograms().Select(program => new ListItemViewModel(program, () => Translation.GetTranslation("label.intellimaticProgram") + " " + program.Number)).ToArray();
        }

        public IIntellimatic Intellimatic { get; }

        public SettingsByName Settings { get; }

        public ListItemViewModel[] Programs { get; }
    }
}
