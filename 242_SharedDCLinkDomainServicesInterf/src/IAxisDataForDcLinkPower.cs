/*
 * Exposes an axis's name and id as one tuple.
 */
namespace Shared.DCLink.DomainServices.Interfaces;

public interface IAxisDataForDcLinkPower
{
    public (string name, string id) AxisData { get; }
}
