using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;

/// <summary>
/// The ET 200SP device type the prototype rules' ids and texts start with.
/// </summary>
internal static class Et200SpBase
{
    public const string DeviceTypeId = DeviceTypes.IoSystems.Sp;
}
