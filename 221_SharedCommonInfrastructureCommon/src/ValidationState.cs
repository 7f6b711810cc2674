namespace Shared.Common.Infrastructure.Commons;

/// <summary>
/// The first member is the default value of the enum, so an unset state reads as uninitialized.
/// </summary>
public enum ValidationState
{
    __Uninitialized__,
    Pending,
    Done,
    Failed
}
