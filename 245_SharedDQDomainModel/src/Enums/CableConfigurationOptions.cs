namespace Shared.DQ.DomainModel.Enums;

/// <summary>
/// How a DRIVE-CLiQ connection is cabled: one basic cable, or with one or two extension cables (as the
/// connector handling of the DQ domain services distinguishes them).
/// </summary>
public enum CableConfigurationOptions
{
    Basic,
    UTurn_Basic,
    Direct_Basic,
    Extension_1Cable,
    Extension_2Cables
}
