using System.Globalization;
using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Gives the permissible power-cable lengths of the converter selected at an axis.
/// </summary>
public interface IPermissibleCableLengthProviderFactory
{
    IPermissibleCableLengthProvider GetPermissibleCableLengthProvider(string axisId, CultureInfo culture);
}
