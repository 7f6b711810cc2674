/*
 * Four assignment states, implicitly numbered 0 to 3 in declared order.
 */
namespace Desktop.CE.UI.Frontend.Enums;

public enum AssignmentCategory
{
    Assigned,
    NotAssigned,
    AssignedToOtherCu,
    NonAssignable,
}
