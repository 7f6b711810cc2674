/*
 * Always enabled. Execute hands the parameter's string form to ProcessHelper.StartProcess. Any
 * exception is caught and logged as a warning wrapped in a CommandException, so it never reaches
 * the caller.
 */
using System;
using Cyravex.Logging;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class OpenUrlCommand : ApplicationCommand
    {
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            if (parameter == null) return;
            // Any object is accepted, because its ToString result is used as the target.
            var urlOrFilePath = parameter.ToString();

            if (string.IsNullOrEmpty(urlOrFilePath)) return;

            try
            {
                ProcessHelper.StartProcess(urlOrFilePath);
            }
            catch (Exception e)
            {
                GLog.Warning(this, new CommandException($@"Could not open url '{urlOrFilePath}'", e));
            }
        }
    }
}
