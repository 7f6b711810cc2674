/*
 * Always enabled. Deletes every auto-save document by listing them all and passing the whole set
 * to the service in one call.
 */
using System.Linq;
using Cyravex.Base.Services;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class RemoveAllAutoSaveFilesCommand : ApplicationCommand
    {
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            var autoSaveService = ServiceLocator.GetInstance<IAutoSaveService>();
            // The names are copied into an array before the removal call runs.
            var autoSaveDocumentNames = autoSaveService.GetAutoSaveDocuments().ToArray();

            autoSaveService.RemoveAutoSaveDocument(autoSaveDocumentNames);
        }
    }
}
