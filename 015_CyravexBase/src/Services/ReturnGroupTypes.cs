/*
 * Chooses which groups GetGroups returns: eight values numbered 0 to 7, followed by aliases that
 * reuse those values.
 */
namespace Cyravex.Base.Services;

public enum ReturnGroupTypes
{
    AllGroups = 0,
    OnlySubGroup,
    OnlySubGroupAndNoTemplate,
    OnlySubGroupAndTemplate,
    OnlyNormalGroup,
    OnlyNormalGroupAndNoTemplate,
    OnlyNormalGroupAndTemplate,
    AllGroupsAndNoTemplate,

    // The names that 016's ConfigurationWizardService.GetGroups switches on, for the same selections.
    All = AllGroups,
    /// <summary>
    /// None is 7, the same as AllGroupsAndNoTemplate, not 0; a switch cannot list both a name and
    /// its alias.
    /// </summary>
    None = AllGroupsAndNoTemplate,
    NormalGroup = OnlyNormalGroup,
    NormalGroupTemplate = OnlyNormalGroupAndTemplate,
    NormalGroupNormalGroup = OnlyNormalGroupAndNoTemplate,
    SubGroup = OnlySubGroup,
    SubGroupTemplate = OnlySubGroupAndTemplate,
    SubGroupNormalGroup = OnlySubGroupAndNoTemplate
}
