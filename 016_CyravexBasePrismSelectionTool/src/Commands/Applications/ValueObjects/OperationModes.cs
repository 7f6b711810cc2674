/*
 * Direction of an operation: Export (0) or Import (1).
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects
{
    public enum OperationModes
    {
        Export,
        Import
    }
}
