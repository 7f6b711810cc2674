/*
 * Names reasons an Ipc lookup or Mlfb input can fail; None, the zero value, marks no failure.
 */
namespace Cyravex.Business.ProductDefinition.Helper.Ipc
{
    public enum FailureType
    {
        None,
        InvalidMlfb,
        InputTooShort,
        InputTooLong,
        NonConfigurableAtIndex,
        OptionDoesNotExist,
        IpcDefinitionDoesNotExist,
        IpcDefinitionFailedToLoad,
        InvalidConfiguration
    }
}
