/*
 * Kinds of sizer group; Undefined is the zero default value.
 */
namespace Shared.Common.Infrastructure.Commons.Enums;

public enum SizerGroupType
{
    Undefined,
    Axis,
    ControlElectronics,
    DcLink,
    LoadContainer
}
