/*
 * A cable provider for multi-axis setups that derives default and recommended DriveCLiQ cable
 * lengths from the arrangement info provider. Neighbouring modules in one row get a short fixed
 * default length, and other cases defer to the base class. A measured distance becomes a
 * recommendation by adding a fixed margin.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.DomainServices.Providers;

public sealed class MultiAxisCableProvider : CableProviderBase, IEquatable<MultiAxisCableProvider>
{
    private readonly IDQArrangementInfoProvider _arrangementInfoProvider;

    public MultiAxisCableProvider(IQueryDQCablesByConfig query, IDQArrangementInfoProvider arrangementInfoProvider)
        : base(query)
    {
        _arrangementInfoProvider = arrangementInfoProvider;
    }
    public override ICableProvider Clone()
    {
        return new MultiAxisCableProvider(_query, _arrangementInfoProvider.CloneSafe());
    }

    /// <summary>
    /// Missing endpoints give 1.0. A same-row pair of line or motor modules, or of two terminal
    /// modules, gives 0.11. Every other pair goes to the base class.
    /// </summary>
    public override double GetDefaultCableLength(DriveCliqEndpoint? moduleEnd, DriveCliqEndpoint? motorEnd)
    {
        if (moduleEnd == null || motorEnd == null)
        {
            return 1.0;
        }
        if (_arrangementInfoProvider.AreInSameRow(moduleEnd, motorEnd))
        {
            EndpointDevice moduleDevice = moduleEnd.EndpointDevice;
            EndpointDevice motorDevice = motorEnd.EndpointDevice;
            bool isNeighbourInRow = (moduleDevice.IsLineModule() && motorDevice.IsLineModule())
                                    || (moduleDevice.IsLineModule() && motorDevice.IsMotorModule())
                                    || (moduleDevice.IsMotorModule() && motorDevice.IsLineModule())
                                    || (moduleDevice.IsMotorModule() && motorDevice.IsMotorModule())
                                    || (moduleDevice.IsTerminalModule() && motorDevice.IsTerminalModule());
            if (isNeighbourInRow)
            {
                return 0.11;
            }
        }

        return base.GetDefaultCableLength(moduleEnd, motorEnd);
    }
    public override double? GetRecommendedCableLength(DriveCliqEndpoint? moduleEnd, DriveCliqEndpoint? motorEnd)
    {
        double? distance = _arrangementInfoProvider.GetDistance(moduleEnd, motorEnd);
        // Unknown, zero or negative distances give no recommendation; the comparison uses the
        // Significance helper rather than a plain greater-than.
        if (distance != null && Siemens.Sizer.Significance.Compare.Double.IsGreater(distance.Value, 0))
        {
            // Example: a distance of 0.5 gives a recommended length of 0.56.
            return distance + 0.06;
        }
        return default;
    }
    
    #region Equality

    public override bool Equals(object? obj) => Equals(obj as MultiAxisCableProvider);

    public bool Equals(MultiAxisCableProvider? other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;
        
        // Combines the base class equality, called through its object overload, with default
        // equality of the arrangement info provider.
        return base.Equals((object)other) 
               && EqualityComparer<IDQArrangementInfoProvider?>.Default.Equals(_arrangementInfoProvider, other._arrangementInfoProvider);
    }

    public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), _arrangementInfoProvider);

    #endregion
}
