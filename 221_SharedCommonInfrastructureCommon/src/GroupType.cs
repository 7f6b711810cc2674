/*
 * Kinds of group; Group is the zero default value.
 */
namespace Shared.Common.Infrastructure.Commons;

public enum GroupType
{
    Group,
    Axis,
    DcLink,
    ControlElectronics,
    LoadContainer,
    MultiAxis,
    Gantry,
    Csm,
    MainSub
}
