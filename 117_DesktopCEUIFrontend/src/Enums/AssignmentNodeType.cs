/*
 * Two node kinds with no explicit values, so LineModule is 0 and Axis is 1.
 */
namespace Desktop.CE.UI.Frontend.Enums;

public enum AssignmentNodeType
{
    LineModule,
    Axis,
}
