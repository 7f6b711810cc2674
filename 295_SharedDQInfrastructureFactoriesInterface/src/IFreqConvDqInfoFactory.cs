using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Supplies the order number and short options of the frequency converter of a device for DRIVE-CLiQ.
/// </summary>
public interface IFreqConvDqInfoFactory
{
    FreqConvDqInfo Create(string deviceId);
}
