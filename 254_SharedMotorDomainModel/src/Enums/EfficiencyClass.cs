using System.ComponentModel;

namespace Shared.Motor.DomainModel.Enums;

/// <remarks>
/// This extends the pre-existing enum 'EfficiencyClass_deprecated', which should get
/// removed once all efficiency related components are adopted to the new behavior.
/// This is necessary for aggregation to work without ehancements to aggregation.
/// For now the old enum is the expected type of the root enum, as its the most frequently
/// used enum for efficiency.
/// </remarks>
public enum EfficiencyClass
{
    /// <summary>
    /// Any is -1, which keeps it outside every class range.
    /// </summary>
    [Description("Any")]
    Any = -1,

    #region IEC efficiency classes
    /// <summary>
    /// The families use separate ranges: IEC 0 to 5, NEMA 11 to 14, GB 21 to 24.
    /// </summary>
    [Description("None")]
    None = 0,

    /// <summary>
    /// IE1 is 1 here but 2 in EfficiencyClass_deprecated. Casting the integer between the two enums
    /// shifts the class by one.
    /// </summary>
    [Description("IEC IE1")]
    IE1 = 1,

    [Description("IEC IE2")]
    IE2 = 2,

    [Description("IEC IE3")]
    IE3 = 3,

    [Description("IEC IE4")]
    IE4 = 4,

    [Description("IEC IE5")]
    IE5 = 5,
    #endregion

    #region NEMA efficiency classes
    [Description("NEMA standard")]
    NemaStd = 11,

    [Description("NEMA high")]
    NemaHigh = 12,

    [Description("NEMA premium")]
    NemaPrem = 13,

    [Description("NEMA premium p527")]
    NemaSuperPrem = 14,

    #endregion

    #region GB efficiency classes
    [Description("Grade 1 efficiency")]
    ChinaGrade1 = 21,

    [Description("Grade 2 efficiency")]
    ChinaGrade2 = 22,

    [Description("Grade 3 efficiency")]
    ChinaGrade3 = 23,

    [Description("Grade 4 efficiency")]
    ChinaGrade4 = 24,
    #endregion
}
