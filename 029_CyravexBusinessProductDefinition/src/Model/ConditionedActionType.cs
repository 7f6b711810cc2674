/*
 * Kinds of conditioned action: Default, which is zero, plus Ipc and network variants.
 */
namespace Cyravex.Business.ProductDefinition.Model
{
    public enum ConditionedActionType
    {
        Default,
        IpcMlfbSetter,
        IpcInvalidMlfb,
        IpcAssistantMapping,
        NetworkObjectSetter,
        IpcConditionedPrice
    }
}
