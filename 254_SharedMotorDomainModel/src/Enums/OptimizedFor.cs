namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// Only used for Synchronous Motors
/// </summary>
[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enums_OptimizedFor))]
public enum OptimizedFor
{
    /// <summary>
    /// Performance is 0, so an unset value reads as Performance.
    /// </summary>
    Performance,

    EnergyEfficiency
}
