/*
 * Overload check choices; NoCheck is zero and so the default value.
 */
namespace Shared.Motor.DomainModel.Enums;

public enum OverloadCheckMethod
{
    NoCheck,

    SinamicsModel1,

    MiControl,

    IDT_K4
}
