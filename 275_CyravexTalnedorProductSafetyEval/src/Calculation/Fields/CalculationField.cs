namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields
{
    /// <summary>
    /// Identifies an input or output field of the calculation form; some fields apply to only one
    /// standard, as their own comments note.
    /// </summary>
    public enum CalculationField
    {
        None,
        ArchitecturalConstraints,
        B10,
        B10D,
        CcfPoints,
        /// <summary>
        /// Is only used when <see cref="Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.SubsystemType"/> is <see cref="Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.SubsystemType.Evaluation"/>
        /// </summary>
        CcfFactor,
        /// <summary>
        /// Dc1 and Dc2 below are the per-channel values used for two-channel groups, while Dc is
        /// the value of a single channel.
        /// </summary>
        Dc,
        Dc1,
        Dc2,
        WellTriedComponents,
        /// <summary>
        /// λD
        /// </summary>
        LambdaD,
        /// <summary>
        /// λD1
        /// </summary>
        LambdaD1,
        /// <summary>
        /// λD2
        /// </summary>
        LambdaD2,
        /// <summary>
        /// Channel 1 carries the service life for both standards; the channel 2 field is only
        /// needed for the ISO standard.
        /// </summary>
        MaxServiceLifeTimeT1Channel1,
        /// <summary>
        /// is just necessary with EN13849-1
        /// </summary>
        MaxServiceLifeTimeT1Channel2,
        Mtbf,
        Mttf,
        Mttfd,
        Mttfd1,
        Mttfd2,
        /// <summary>
        /// Used together with the TestingChannelMttfd threshold choice of the ISO PFHd
        /// calculations.
        /// </summary>
        MttfdTestingChannel,
        Pfhd,
        Pl,
        RatioOfDangerousFailures,
        SafeStateViaTestingChannel,
        Sil,
        /// <summary>
        /// Just necessery for 62061 safety tests
        /// </summary>
        SilCl,
        TestIntervallT2Channel1,
        TestIntervallT2Channel2,
        WearRelatedServiceLife,
        /// <summary>
        /// Appended after WearRelatedServiceLife rather than sorted in, which keeps the numeric
        /// values of the earlier members unchanged.
        /// </summary>
        ArchitectureIso,
    }
}
