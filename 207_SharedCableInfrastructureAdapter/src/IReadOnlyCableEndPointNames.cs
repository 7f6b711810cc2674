/*
 * Returns a motor name through its single method, GetMotorName.
 */
namespace Shared.Cable.Infrastructure.Adapter.Interfaces;

public interface IReadOnlyCableEndPointNames
{
    public string GetMotorName();
}
