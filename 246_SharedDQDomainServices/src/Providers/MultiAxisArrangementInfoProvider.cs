/*
 * Answers whether two DriveCLiQ endpoints share a row and how far apart they are in a multi-axis
 * layout. A pair of terminal modules is judged from terminal module data, and a pair of motor or
 * line modules from DC-link data. Any other pair, a null endpoint, or a chassis for distances
 * yields false or null. Both data sets are fetched through properties that call the providers on
 * every access.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.DomainServices.Providers;

public sealed class MultiAxisArrangementInfoProvider : IDQArrangementInfoProvider, ICloneable<IDQArrangementInfoProvider>, IEquatable<MultiAxisArrangementInfoProvider>
{
    private readonly IDcLinkProviderForDQ _dcLinkProvider;
    private readonly ITerminalModuleProviderForDQ _tmProvider;
    
    /// <summary>
    /// Nothing is cached; each read calls the provider again, so every query sees the provider's
    /// current data.
    /// </summary>
    public IEnumerable<DcLinkForDQ> DcLinkInfos => _dcLinkProvider.ProvideDcLinks();
    public IEnumerable<TerminalModuleForDQ> TerminalModuleInfos => _tmProvider.ProvideTerminalModules();

    public MultiAxisArrangementInfoProvider(IDcLinkProviderForDQ dcLinkProvider, ITerminalModuleProviderForDQ terminalModuleProvider)
    {
        _dcLinkProvider = dcLinkProvider;
        _tmProvider = terminalModuleProvider;
    }
    public IDQArrangementInfoProvider Clone()
    {
        return new MultiAxisArrangementInfoProvider(_dcLinkProvider.CloneSafe(), _tmProvider.CloneSafe());
    }
    
    /// <summary>
    /// Two terminal modules count as the same row without consulting any data, while a terminal
    /// module paired with a motor or line module gives false.
    /// </summary>
    public bool AreInSameRow(DriveCliqEndpoint? endpoint1, DriveCliqEndpoint? endpoint2)
    {
        if (endpoint1 == null || endpoint2 == null)
        {
            return false;
        }
        // Terminal modules that use own power supply
        if (endpoint1.EndpointDevice.IsTerminalModule() &&
            endpoint2.EndpointDevice.IsTerminalModule())
        {
            return true;
        }
        // Power modules that use DC-Link
        if (endpoint1.EndpointDevice.IsMotorModuleOrLineModule() &&
            endpoint2.EndpointDevice.IsMotorModuleOrLineModule())
        {
            return DcLinkInfos.AreInSameRow(endpoint1, endpoint2);
        }

        return false;
    }

    /// <summary>
    /// Returns null whenever the pair cannot be placed; MultiAxisCableProvider then gives no
    /// recommended length.
    /// </summary>
    public double? GetDistance(DriveCliqEndpoint? endpoint1, DriveCliqEndpoint? endpoint2) 
    {
        if (endpoint1 == null || endpoint2 == null)
        {
            return default;
        }

        // Chassis are not included in any rows
        if (endpoint1.TypeOfConstruction.IsChassis() ||
            endpoint2.TypeOfConstruction.IsChassis())
        {
            return default;
        }

        // Terminal modules with own power supply
        if (endpoint1.EndpointDevice.IsTerminalModule() &&
            endpoint2.EndpointDevice.IsTerminalModule())
        {
            // Unlike AreInSameRow, the result for terminal modules here depends on the terminal
            // module data.
            return TerminalModuleInfos.GetDistance(endpoint1, endpoint2);
        }
        
        // Power modules with DC-Link
        if (endpoint1.EndpointDevice.IsMotorModuleOrLineModule() &&
            endpoint2.EndpointDevice.IsMotorModuleOrLineModule())
        {
            return DcLinkInfos.GetDistance(endpoint1, endpoint2);
        }

        return default;
    }

    #region Equality

    public override bool Equals(object? obj)
    {
        return Equals(obj as MultiAxisArrangementInfoProvider);
    }

    public bool Equals(MultiAxisArrangementInfoProvider? other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;

        // Both providers are compared with their default equality, matching the hash code below.
        return EqualityComparer<IDcLinkProviderForDQ?>.Default.Equals(_dcLinkProvider, other._dcLinkProvider)
               && EqualityComparer<ITerminalModuleProviderForDQ?>.Default.Equals(_tmProvider, other._tmProvider);
    }
    public override int GetHashCode() => HashCode.Combine(_dcLinkProvider, _tmProvider);

    #endregion
}
