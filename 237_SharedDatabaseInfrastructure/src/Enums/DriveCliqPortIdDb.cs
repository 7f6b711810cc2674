/*
 * Lists the port variants as an enum with explicit values 0 through 38 and no gaps, each tagged
 * with a DbString text identical to the member name. Members are grouped by their leading X
 * number, and within a group Mbit comes before Gbit and IP20 before IP67.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum DriveCliqPortIdDb
{
    /// <summary>
    /// Only X100 and X101 have an IX variant; every other member is RJ45.
    /// </summary>
    [DbString("X100_RJ45_IP20_Mbit")] X100_RJ45_IP20_Mbit = 0,
    [DbString("X100_RJ45_IP20_Gbit")] X100_RJ45_IP20_Gbit = 1,
    [DbString("X100_IX_IP20_Mbit")] X100_IX_IP20_Mbit = 2,
    [DbString("X101_RJ45_IP20_Mbit")] X101_RJ45_IP20_Mbit = 3,
    [DbString("X101_RJ45_IP20_Gbit")] X101_RJ45_IP20_Gbit = 4,
    [DbString("X101_IX_IP20_Mbit")] X101_IX_IP20_Mbit = 5,
    [DbString("X102_RJ45_IP20_Mbit")] X102_RJ45_IP20_Mbit = 6,
    [DbString("X102_RJ45_IP20_Gbit")] X102_RJ45_IP20_Gbit = 7,
    [DbString("X103_RJ45_IP20_Mbit")] X103_RJ45_IP20_Mbit = 8,
    [DbString("X103_RJ45_IP20_Gbit")] X103_RJ45_IP20_Gbit = 9,
    [DbString("X104_RJ45_IP20_Mbit")] X104_RJ45_IP20_Mbit = 10,
    [DbString("X105_RJ45_IP20_Mbit")] X105_RJ45_IP20_Mbit = 11,
    /// <summary>
    /// The X2xx block repeats the X1xx pattern, with Gbit only on the first two numbers, X200 and
    /// X201.
    /// </summary>
    [DbString("X200_RJ45_IP20_Mbit")] X200_RJ45_IP20_Mbit = 12,
    [DbString("X200_RJ45_IP20_Gbit")] X200_RJ45_IP20_Gbit = 13,
    [DbString("X201_RJ45_IP20_Mbit")] X201_RJ45_IP20_Mbit = 14,
    [DbString("X201_RJ45_IP20_Gbit")] X201_RJ45_IP20_Gbit = 15,
    [DbString("X202_RJ45_IP20_Mbit")] X202_RJ45_IP20_Mbit = 16,
    [DbString("X203_RJ45_IP20_Mbit")] X203_RJ45_IP20_Mbit = 17,
    [DbString("X204_RJ45_IP20_Mbit")] X204_RJ45_IP20_Mbit = 18,
    [DbString("X205_RJ45_IP20_Mbit")] X205_RJ45_IP20_Mbit = 19,
    /// <summary>
    /// X400 to X402 have only an Mbit member, with no Gbit or IP67 variant.
    /// </summary>
    [DbString("X400_RJ45_IP20_Mbit")] X400_RJ45_IP20_Mbit = 20,
    [DbString("X401_RJ45_IP20_Mbit")] X401_RJ45_IP20_Mbit = 21,
    [DbString("X402_RJ45_IP20_Mbit")] X402_RJ45_IP20_Mbit = 22,
    /// <summary>
    /// IP67 members appear only from X500 to X505, each directly after its IP20 Mbit member, so
    /// values here alternate between protection classes, e.g. 29 is X502 IP20 and 30 is X502 IP67.
    /// </summary>
    [DbString("X500_RJ45_IP20_Mbit")] X500_RJ45_IP20_Mbit = 23,
    [DbString("X500_RJ45_IP20_Gbit")] X500_RJ45_IP20_Gbit = 24,
    [DbString("X500_RJ45_IP67_Mbit")] X500_RJ45_IP67_Mbit = 25,
    [DbString("X501_RJ45_IP20_Mbit")] X501_RJ45_IP20_Mbit = 26,
    [DbString("X501_RJ45_IP20_Gbit")] X501_RJ45_IP20_Gbit = 27,
    [DbString("X501_RJ45_IP67_Mbit")] X501_RJ45_IP67_Mbit = 28,
    [DbString("X502_RJ45_IP20_Mbit")] X502_RJ45_IP20_Mbit = 29,
    [DbString("X502_RJ45_IP67_Mbit")] X502_RJ45_IP67_Mbit = 30,
    [DbString("X503_RJ45_IP20_Mbit")] X503_RJ45_IP20_Mbit = 31,
    [DbString("X503_RJ45_IP67_Mbit")] X503_RJ45_IP67_Mbit = 32,
    [DbString("X504_RJ45_IP20_Mbit")] X504_RJ45_IP20_Mbit = 33,
    [DbString("X504_RJ45_IP67_Mbit")] X504_RJ45_IP67_Mbit = 34,
    [DbString("X505_RJ45_IP20_Mbit")] X505_RJ45_IP20_Mbit = 35,
    [DbString("X505_RJ45_IP67_Mbit")] X505_RJ45_IP67_Mbit = 36,
    [DbString("X506_RJ45_IP20_Mbit")] X506_RJ45_IP20_Mbit = 37,
    /// <summary>
    /// X507 holds 38, the highest value; since every value is written out, a new member needs an
    /// explicit unused number.
    /// </summary>
    [DbString("X507_RJ45_IP20_Mbit")] X507_RJ45_IP20_Mbit = 38
}
