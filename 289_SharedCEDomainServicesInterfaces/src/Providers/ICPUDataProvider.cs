namespace Shared.CE.DomainServices.Interfaces.Providers;

/// <summary>
/// Provides information about CPU control units.
/// </summary>
public interface ICPUDataProvider
{
    IList<string> GetSupportedCPUsMLFB();

    int? GetCPUSeriesId(string? orderNumber, string? cncSoftware);
}
