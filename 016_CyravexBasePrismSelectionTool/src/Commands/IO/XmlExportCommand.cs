
/*
 * Command that forwards XML export availability and execution to the shared import/export command
 * context, ignoring the command parameter.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.IO
{
    /// <summary>
    /// The xml export command.
    /// </summary>
    public class XmlExportCommand : BaseCommand
    {
        private IImportExportCommandContext _importExportCommandContext;

        /// <summary>
        /// The context is resolved from the service locator on first use and reused afterwards.
        /// </summary>
        private IImportExportCommandContext ImportExportCommandContext => _importExportCommandContext ?? (_importExportCommandContext = ServiceLocator.GetInstance<IImportExportCommandContext>());

        /// <inheritdoc />
        public override bool CanExecute(object parameter)
        {
            return ImportExportCommandContext.OnXmlExportCanExecute();
        }

        /// <inheritdoc />
        public override void Execute(object parameter)
        {
            ImportExportCommandContext.OnXmlExportExecute();
        }
    }
}
