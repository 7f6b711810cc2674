namespace Cyravex.Base.Services;

/// <summary>
/// AllGroups is the zero default used by GetGroups.
/// </summary>
public enum ReturnGroupTypes
{
    AllGroups = 0,
    OnlySubGroup,
    OnlySubGroupAndNoTemplate,
    OnlySubGroupAndTemplate,
    OnlyNormalGroup,
    OnlyNormalGroupAndNoTemplate,
    OnlyNormalGroupAndTemplate,
    AllGroupsAndNoTemplate
}
