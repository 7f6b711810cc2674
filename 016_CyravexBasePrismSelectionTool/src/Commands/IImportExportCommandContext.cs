/*
 * Command pairs for XML export and import, each with a CanExecute check that guards its Execute
 * call.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands;

public interface IImportExportCommandContext
{
    bool OnXmlExportCanExecute();
    void OnXmlExportExecute();

    bool OnXmlImportCanExecute();
    void OnXmlImportExecute();
}
