/*
 * Pastes a graph from the clipboard into the library: the first clipboard entry is deserialized
 * and handed to the library service. The command returns a transaction context under the
 * LibraryPaste action name even when nothing was added.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;
using Cyravex.Windows.Clipboard;
using Cyravex.Base.Services;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class LibraryPasteCommand : ClipboardCommand
{
    protected override bool CanExecuteInternal(object parameter)
    {
        var enumerable = Clipboard.GetDataList<ClipboardGraphWrapper>();

        // A non-null list enables the command even when it holds no entries.
        return enumerable != null;
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        return true;
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        // Select is lazy, so FirstOrDefault deserializes only the first entry; an empty list or a
        // null graph skips AddSubGraph.
        var clipboardData = Clipboard.GetDataList<ClipboardGraphWrapper>().Select(c => c.DeserializeGraph()!)
            .FirstOrDefault();
        if (clipboardData != null)
            ServiceLocator.GetInstance<ILibraryService>().AddSubGraph(clipboardData);
        return new CommandResult()
        {
            TransactionContext = new TransactionContext(CommandActionContext)
        };
    }

    protected override string CommandActionContext => "LibraryPaste";

    protected override void ActionAfterTransactionContextAction()
    {
    }
}
