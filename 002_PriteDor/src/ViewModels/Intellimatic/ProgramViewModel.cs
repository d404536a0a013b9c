using BrilaTor.Translation;
using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.Intellimatic
{
    /// <summary>
    /// One Intellimatic program of a decoder or project: its lines.
    /// </summary>
    public class ProgramViewModel : BaseViewModel
    {
        public ProgramViewModel(object currentObject, IIntellimaticProgram program)
        {
            CurrentObject = currentObject;
            Program = program;
            Title = Translation.GetTranslation("menu.intellimatic") + " " + program.Number;
        }

        public object CurrentObject { get; }

        public IIntellimaticProgram Program { get; }

        public IIntellimaticProgramLine[] Lines => Program.Lines;
    }
}
