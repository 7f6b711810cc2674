/*
 * Manipulation kinds; Default is zero, the value an unassigned field holds.
 */
namespace Cyravex.Business.ProductDefinition.Messages
{
    public enum ManipulationModes
    {
        Default,
        Add,
        Delete,
        Change,
        Error
    }
}
