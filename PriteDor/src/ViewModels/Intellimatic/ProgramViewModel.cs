using System.Linq;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.Intellimatic
{
    /// <summary>
    /// One Intellimatic program of a decoder or project: its lines, and the value of the one chosen.
    /// </summary>
    public class ProgramViewModel : BaseViewModel
    {
        private ListItemViewModel selectedLine;

        public ProgramViewModel(object currentObject, IIntellimaticProgram program)
        {
            // Kept so pages opened from here can work on the same decoder or project.
            CurrentObject = currentObject;
            Program = program;
            Title = Translation.GetTranslation("label.intellimaticProgram") + " " + program.Number;
            Lines = program.Lines.Select(line => new ListItemViewModel(line, () => Translation.GetTranslation("label.intellimaticLine") + " " + line.Number + ": " + line.Value)).ToArray();
        }

        public object CurrentObject { get; }

        public IIntellimaticProgram Program { get; }

        public ListItemViewModel[] Lines { get; }

        public ListItemViewModel SelectedLine
        {
            get => selectedLine;
            set => SetProperty(ref selectedLine, value);
        }
    }
}
