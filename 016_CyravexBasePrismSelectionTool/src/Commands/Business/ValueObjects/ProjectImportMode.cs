/*
 * Import modes; NewGroup, not NotDefined, is value 0, so it is the default of a field that was
 * never set.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects
{
    public enum ProjectImportMode
    {
        NewGroup,
        NewSolution,
        NotDefined,
        NoImport,
        ReplaceItems
    }
}
