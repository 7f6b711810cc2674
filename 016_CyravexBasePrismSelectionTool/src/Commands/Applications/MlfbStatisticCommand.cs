/*
 * A command that is never enabled: CanExecute returns false for every parameter, and Execute does
 * nothing.
 */
using Cyravex.Base.Prism.SelectionTool.Commands;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class MlfbStatisticCommand : ApplicationCommand
    {
        public override bool CanExecute(object parameter)
        {
            return false;
        }

        public override void Execute(object parameter)
        {
        }
    }
}
