/*
 * Output-side options; NotRelevant is zero, so an unset value reads as NotRelevant.
 */
namespace Shared.Converter.DomainModel.Common.Enums;

public enum OutputOptions
{
    NotRelevant,
    MotorReactor,
    TwoMotorReactors,
    SinusFilter,
    DuDtFilter,
    DuDtFilterCompact,
    ThreeMotorReactors,
    VPM,
}
