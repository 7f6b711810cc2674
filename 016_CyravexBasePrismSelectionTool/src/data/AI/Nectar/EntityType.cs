/*
 * Entity kinds as distinct bit flags, so values can be combined.
 */
namespace Cyravex.Base.Prism.SelectionTool.data.AI.Nectar;

[Flags]
internal enum EntityType
{
    UserSelect = 1,
    GeneT = 2,
    OperatingManualCharacteristic = 4,
    SelectedDevice = 8,
    Item = 16,
    Family = 32,
    ChildItem = 64,
    ExpertRuleChecker = 128,
}
