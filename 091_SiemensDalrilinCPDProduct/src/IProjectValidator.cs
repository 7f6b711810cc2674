/*
 * Contract for validating a project and writing warnings back to feeders with an invalid hash. The
 * validation result lists IEC and UL feeders separately by kind of change: differing or lost curve
 * data, invalid hash, or a differing cable dimensioning result. It also lists all changed feeders
 * per standard and gives an overall flag and status.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product
{
    public interface IProjectValidator
    {
        IProjectValidationResult ValidateProject();
        /// <summary>
        ///     This method iterates over all Feeders with invalid hash and persists the warning on the Feeder
        /// </summary>
        /// <param name="validationResult">the result of a ValidateProject() call</param>
        void SetWarningsToFeeders(IProjectValidationResult validationResult);
    }

    public interface IProjectValidationResult
    {
        IEnumerable<IFeederIec> IecFeedersWithDifferentCuveData { get; }
        IEnumerable<IFeederIec> IecFeedersWithLostCurveData { get; }
        IEnumerable<IFeederIec> IecFeedersWithInvalidHash { get; }
        IEnumerable<IFeederIec> IecFeedersWithDifferentCableDimensioningResult { get; }
        IEnumerable<IFeederIec> AllIecFeedersWithChanges { get; }
        IEnumerable<IFeederUl> UlFeedersWithDifferentCuveData { get; }
        IEnumerable<IFeederUl> UlFeedersWithLostCurveData { get; }
        IEnumerable<IFeederUl> UlFeedersWithInvalidHash { get; }
        IEnumerable<IFeederUl> UlFeedersWithDifferentCableDimensioningResult { get; }
        IEnumerable<IFeederUl> AllUlFeedersWithChanges { get; }
        bool IsOk { get; }
        ProjectStatus Status { get; }
    }

    /// <summary>
    /// Each non-Ok member is its own bit, so one status can combine several findings; for example,
    /// LostCurve | InvalidHash is 6, and Ok is 0, the empty combination.
    /// </summary>
    [Flags]
    public enum ProjectStatus
    {
        Ok = 0,
        CurveDataNotEqual = 1 << 0,
        LostCurve = 1 << 1,
        InvalidHash = 1 << 2,
        CableDimensioningResultNotEqual = 1 << 3,

    }
}
