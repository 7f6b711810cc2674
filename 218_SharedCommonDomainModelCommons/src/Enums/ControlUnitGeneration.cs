/*
 * Distinguishes control unit generations two and three, with None as zero value.
 */
namespace Shared.Common.DomainModel.Commons.Enums
{
    public enum ControlUnitGeneration
    {
        None,
        Gen2,
        Gen3
    }
}
