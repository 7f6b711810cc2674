using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500;

/// <summary>
/// An S7-1500 device as the rules see it: its device properties.
/// </summary>
internal interface IS71500Device : ISiplusExtremeDevice
{
}
