/*
 * Lists the kinds of electrical load as integer-backed values, most of them carrying a Description
 * text that differs from the member name in several cases, such as Cpd_PowerSupply for
 * PowerSupply.
 */
namespace Siemens.Dalrilin.CPD.Common;

using System.ComponentModel;

public enum CpdElectricalLoadType
{
    /// <summary>
    /// None is 0, the default of an unset field, and has no Description.
    /// </summary>
    None,
    [Description("MotorDirectlySwitched")]
    MotorDirectlySwitched,
    [Description("MotorSoftStarted")]
    MotorSoftStarted,
    [Description("MotorSinamicsControlled")]
    MotorSinamicsControlled,
    [Description("UserDefinedLoad")]
    UserDefinedLoad = 5,
    [Description("Cpd_PowerSupply")]
    PowerSupply,
    [Description("PowerSocket")]
    PowerSocket,
    [Description("Cpd_UserDefinedLoadResistive")]
    UserDefinedLoadResistive,
    [Description("Cpd_UserDefinedLoadMotor")]
    UserDefinedLoadMotor,
    [Description("Cpd_UserDefinedLoadInductive")]
    UserDefinedLoadInductive,
    [Description("Cpd_UserDefinedLoadCapacitive")]
    UserDefinedLoadCapacitive,
    [Description("Cpd_UserDefinedLoadVfd")]
    UserDefinedLoadVfd,
    [Description("Cpd_UserDefinedLoadSoftstart")]
    UserDefinedLoadSoftstart,

    // Names that the single-line diagram (092) uses; added after the existing ones.
    AutomaticTransferSwitch,
}
