/*
 * Lists controller CPU families with None as zero; values are implicit in declaration order, so
 * inserting a member shifts every later value.
 */
namespace Shared.Common.DomainModel.Commons.Enums
{
    public enum CpuType
    {
        None,
        S7_1500, // S7_2000 - PM150_STANDALONE
        S7_1500DriveController, // S7_2000 - PM150_DRIVECONTROLLER_IMBEDDED
        Et200Pro, // PM1500
        Et200Sp, // SM1500
        Simatic1508, // SR20_MFG
        SinumerikMc,
        SinumerikOne,
        Sinumerik808D,
        Sinumerik828D,
        Sinumerik840D
    }
}
