/*
 * Names four overload check methods numbered 0 to 3, so the default value is NoCheck, whose
 * DbString text is "NoOverloadCheck".
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System.ComponentModel.DataAnnotations;

namespace Shared.Database.Infrastructure.Enums
{
    public enum OverloadCheckMethodDb
    {
        [DbString("NoOverloadCheck")]
        NoCheck,
        [DbString("SINAMICSModel1")]
        SinamicsModel1,
        [DbString("miControl")]
        MiControl,
        [DbString("IDT_K4")]
        IDT_K4
    }
}
