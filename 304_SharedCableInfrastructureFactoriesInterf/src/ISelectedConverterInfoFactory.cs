using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the cable-relevant information on the converter (or motor module) selected at an axis.
/// </summary>
public interface ISelectedConverterInfoFactory
{
    ISelectedConverterInfo GetSelectedConverterInfo(string axisId);
}
