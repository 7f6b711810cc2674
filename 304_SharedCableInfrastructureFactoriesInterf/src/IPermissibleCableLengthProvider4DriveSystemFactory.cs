/*
 * Returns an IPermissibleCableLengthProvider for one axis, given its string id and a CultureInfo.
 */
using System.Globalization;
using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Drive-system counterpart of IPermissibleCableLengthProviderFactory.
/// </summary>
public interface IPermissibleCableLengthProvider4DriveSystemFactory
{
    IPermissibleCableLengthProvider GetPermissibleCableLengthProvider(string axisId, CultureInfo culture);
}
