/*
 * Older efficiency numbering: UNKNOWN 0 with empty Description, None 1, IE1 2, so each IE class
 * sits one above EfficiencyClass.
 */
using System.ComponentModel;

namespace Shared.Motor.DomainModel.Enums;

//prettier-ignore
public enum EfficiencyClass_deprecated
{
    [Description("")]
    UNKNOWN = 0,

    [Description("None")]
    None = 1,

    [Description("IE1")]
    IE1 = 2,

    [Description("IE2")]
    IE2 = 3,

    [Description("IE3")]
    IE3 = 4,

    [Description("IE4")]
    IE4 = 5,
}
