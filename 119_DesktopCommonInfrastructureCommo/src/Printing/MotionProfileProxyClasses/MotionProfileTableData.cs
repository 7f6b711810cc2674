/*
 * Groups the motion profile table, which has sub-headers, and the additional, mechanics, geared
 * and motor load tables, all built from profile rows.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing.MotionProfileProxyClasses;

public class MotionProfileTableData
{
    public PrintableTableSubHeader<ProfileRow> MotionProfileData { get; set; }
    public PrintableTable<ProfileRow> AdditionalData { get; set; }
    public PrintableTable<ProfileRow> MechanicsLoadData { get; set; }
    public PrintableTable<ProfileRow> GearedLoadData { get; set; }
    public PrintableTable<ProfileRow> MotorLoadData { get; set; }
}
