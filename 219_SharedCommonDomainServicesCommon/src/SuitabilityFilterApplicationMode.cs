namespace Shared.Common.DomainServices.Commons;

/// <summary>
/// Controls how strictly results that are not fully suitable are removed by the suitability filter.
/// </summary>
public enum SuitabilityFilterApplicationMode
{
    /// <summary>
    /// Use standard logic and the settings parameters from the async filter action.
    /// </summary>
    Normal,

    /// <summary>
    /// Always wipe out any result that is not totally suitable.
    /// </summary>
    AlwaysDropNonSuitables,

    /// <summary>
    /// Drops all 'not perfect' results if there are severale which are perfect. If there is no perfect result at all, then it do nothing.
    /// </summary>
    OnlyDropNonSuitablesIfNeeded
}
