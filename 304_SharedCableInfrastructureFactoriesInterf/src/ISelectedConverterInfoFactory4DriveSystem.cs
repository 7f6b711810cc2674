using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Drive-system counterpart of ISelectedConverterInfoFactory: the converter comes with the drive system selected at the axis.
/// </summary>
public interface ISelectedConverterInfoFactory4DriveSystem
{
    ISelectedConverterInfo GetSelectedConverterInfo(string axisId);
}
