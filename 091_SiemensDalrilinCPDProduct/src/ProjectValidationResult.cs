using Siemens.Dalrilin.CPD.Common;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// Represents the result of a project validation. Contains all feeders, assigned to their respecting faults which were found during the validation.
/// </summary>
public class ProjectValidationResult : IProjectValidationResult
{
    /// <summary>
    /// Feeders which have curve data issues: feeder curve data != db curve data
    /// </summary>
    public ICollection<IFeederIec> IecFeedersWithDifferentCuveData { get; } = new List<IFeederIec>();

    /// <summary>
    /// Feeders which have a curve data issue: feeder curve data is null
    /// </summary>
    public ICollection<IFeederIec> IecFeedersWithLostCurveData { get; } = new List<IFeederIec>();

    /// <summary>
    /// Feeders which have a cpd hash value issue: cpd hash value mismatch
    /// </summary>
    public ICollection<IFeederIec> IecFeedersWithInvalidHash { get; } = new List<IFeederIec>();

    /// <summary>
    /// Feeders whose cable dimensioning result differs
    /// </summary>
    public ICollection<IFeederIec> IecFeedersWithDifferentCableDimensioningResult { get; } = new List<IFeederIec>();

    /// <summary>
    /// Feeders which have curve data issues: feeder curve data != db curve data
    /// </summary>
    public ICollection<IFeederUl> UlFeedersWithDifferentCuveData { get; } = new List<IFeederUl>();

    /// <summary>
    /// Feeders which have a curve data issue: feeder curve data is null
    /// </summary>
    public ICollection<IFeederUl> UlFeedersWithLostCurveData { get; } = new List<IFeederUl>();

    /// <summary>
    /// Feeders which have a cpd hash value issue: cpd hash value mismatch
    /// </summary>
    public ICollection<IFeederUl> UlFeedersWithInvalidHash { get; } = new List<IFeederUl>();

    /// <summary>
    /// Feeders whose cable dimensioning result differs
    /// </summary>
    public ICollection<IFeederUl> UlFeedersWithDifferentCableDimensioningResult { get; } = new List<IFeederUl>();

    /// <summary>
    /// Is the validation result ok
    /// </summary>
    public bool IsOk => Status == ProjectStatus.Ok;

    /// <summary>
    /// Gets the project status
    /// </summary>
    public ProjectStatus Status => DetermineProjectStatus();

    /// <summary>
    /// Gets all IEC feeders with changes (all possible collections together)
    /// </summary>
    public IEnumerable<IFeederIec> AllIecFeedersWithChanges =>
        IecFeedersWithDifferentCuveData.Concat(IecFeedersWithLostCurveData)
                                   .Concat(IecFeedersWithInvalidHash)
                                   .Concat(IecFeedersWithDifferentCableDimensioningResult)
                                   .Distinct();

    /// <summary>
    /// Gets all UL feeders with changes (all possible collections together)
    /// </summary>
    public IEnumerable<IFeederUl> AllUlFeedersWithChanges =>
        UlFeedersWithDifferentCuveData.Concat(UlFeedersWithLostCurveData)
                                   .Concat(UlFeedersWithInvalidHash)
                                   .Concat(UlFeedersWithDifferentCableDimensioningResult)
                                   .Distinct();

    /// <summary>
    /// Gets the IEC feeders with different curve data
    /// </summary>
    IEnumerable<IFeederIec> IProjectValidationResult.IecFeedersWithDifferentCuveData => IecFeedersWithDifferentCuveData;

    /// <summary>
    /// Gets the IEC feeders with lost curve data
    /// </summary>
    IEnumerable<IFeederIec> IProjectValidationResult.IecFeedersWithLostCurveData => IecFeedersWithLostCurveData;

    /// <summary>
    /// Gets the IEC feeders with an invalid hash
    /// </summary>
    IEnumerable<IFeederIec> IProjectValidationResult.IecFeedersWithInvalidHash => IecFeedersWithInvalidHash;

    /// <summary>
    /// Gets the IEC feeders with a different cable dimensioning result
    /// </summary>
    IEnumerable<IFeederIec> IProjectValidationResult.IecFeedersWithDifferentCableDimensioningResult => IecFeedersWithDifferentCableDimensioningResult;

    /// <summary>
    /// Gets the UL feeders with different curve data
    /// </summary>
    IEnumerable<IFeederUl> IProjectValidationResult.UlFeedersWithDifferentCuveData => UlFeedersWithDifferentCuveData;

    /// <summary>
    /// Gets the UL feeders with lost curve data
    /// </summary>
    IEnumerable<IFeederUl> IProjectValidationResult.UlFeedersWithLostCurveData => UlFeedersWithLostCurveData;

    /// <summary>
    /// Gets the UL feeders with an invalid hash
    /// </summary>
    IEnumerable<IFeederUl> IProjectValidationResult.UlFeedersWithInvalidHash => UlFeedersWithInvalidHash;

    /// <summary>
    /// Gets the UL feeders with a different cable dimensioning result
    /// </summary>
    IEnumerable<IFeederUl> IProjectValidationResult.UlFeedersWithDifferentCableDimensioningResult => UlFeedersWithDifferentCableDimensioningResult;

    /// <summary>
    /// Status is a flag combination built fresh on each read, so IsOk is true only when all eight
    /// collections are empty.
    /// </summary>
    private ProjectStatus DetermineProjectStatus()
    {
        var status = ProjectStatus.Ok;

        // IEC and UL feeders each add the same flag; the status does not show which standard
        // caused it.
        if (IecFeedersWithDifferentCuveData.Any() || UlFeedersWithDifferentCuveData.Any())
        {
            status |= ProjectStatus.CurveDataNotEqual;
        }

        if (IecFeedersWithLostCurveData.Any() || UlFeedersWithLostCurveData.Any())
        {
            status |= ProjectStatus.LostCurve;
        }

        if (IecFeedersWithInvalidHash.Any() || UlFeedersWithInvalidHash.Any())
        {
            status |= ProjectStatus.InvalidHash;
        }

        if (IecFeedersWithDifferentCableDimensioningResult.Any() || UlFeedersWithDifferentCableDimensioningResult.Any())
        {
            status |= ProjectStatus.CableDimensioningResultNotEqual;
        }

        return status;
    }
}
