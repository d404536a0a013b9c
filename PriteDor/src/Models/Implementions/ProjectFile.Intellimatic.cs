/*
 * Wraps each Intellimatic program that Twin<IIntellimatic>() supplies. A line's value is read from
 * the project file's settings when a value is stored there, and otherwise from the wrapped line.
 * Every change goes to both places and marks the project unsaved. GetIntellimaticPrograms builds
 * new wrappers on each call, so a PropertyChanged handler only hears setters called on the same
 * wrapper instance.
 */
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json.Linq;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The Intellimatic programs of the project's decoder. A line written is kept in the file
    /// ("IntellimaticProgram{p}Line{l}") and in the decoder; the file's line is read first.
    /// </summary>
    public partial class ProjectFile
    {
        public IIntellimaticProgram[] GetIntellimaticPrograms()
        {
            // A null twin yields an empty array rather than null, so callers can iterate without a
            // null check.
            return (Twin<IIntellimatic>()?.GetIntellimaticPrograms() ?? new IIntellimaticProgram[0]).Select(program => (IIntellimaticProgram)new ProjectIntellimaticProgram(this, program)).ToArray();
        }

        public class ProjectIntellimaticProgram : IIntellimaticProgram
        {
            public ProjectIntellimaticProgram(ProjectFile project, IIntellimaticProgram program)
            {
                Number = program.Number;
                Lines = program.Lines.Select(line => (IIntellimaticProgramLine)new ProjectIntellimaticProgramLine(project, "IntellimaticProgram" + Number + "Line" + line.Number, line)).ToArray();
            }

            public byte Number { get; }

            public IIntellimaticProgramLine[] Lines { get; }
        }

        public class ProjectIntellimaticProgramLine : IIntellimaticProgramLine
        {
            private readonly ProjectFile project;
            private readonly string key;
            private readonly IIntellimaticProgramLine line;

            public ProjectIntellimaticProgramLine(ProjectFile project, string key, IIntellimaticProgramLine line)
            {
                this.project = project;
                this.key = key;
                this.line = line;
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public byte Number => line.Number;

            public byte Value
            {
                // ToObject<byte>() converts whatever token is stored under the key. The wrapped
                // line is consulted only when the key is absent.
                get => project.File.Settings.TryGetValue(key, out JToken value) ? value.ToObject<byte>() : line.Value;
                set
                {
                    // Compares against the effective value from the file or the line, so writing
                    // back what is already shown leaves the file saved and raises no event.
                    if (value == Value)
                        return;
                    project.File.Settings[key] = value;
                    line.Value = value;
                    project.FileSaveState = false;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
                }
            }
        }
    }
}
