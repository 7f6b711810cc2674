using Cyravex.Business.SelectionTool.Model;
using System.IO;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    /// <summary>
    /// Saves the solution to SolutionStream through the command context.
    /// </summary>
    public class FileSaveCommand : ApplicationCommand
    {
        /// <summary>
        /// Damit kann im SaveDevice-Process der <see cref="ISolutionGraph"/>-Wert von <see cref="SolutionGraphModuleExtension.GetSolutionGraph"/>
        /// (nicht von <see cref="ServiceLocator"/>) beim <see cref="FileSaveCommand"/>-Aufruf gesetzt werden.
        /// </summary>
        public ISolutionGraph GraphToSave { get; set; }

        public Stream SolutionStream { get; set; }

        /// <summary>
        /// Allgemeine Voraussetzung: Es existiert eine aktuelle Auswahl
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return CommandContext.OnFileSaveCanExecute();
        }

        public override void Execute(object parameter)
        {
            (parameter as ICommandContext ?? CommandContext).OnFileSaveExecute(SolutionStream, GraphToSave);
        }
    }
}
