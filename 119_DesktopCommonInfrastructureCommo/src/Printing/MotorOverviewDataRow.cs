/*
 * Holds one immutable header and value pair of the motor catalog table.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public class MotorOverviewDataRow
{
    public string RowHeader { get; }
    public string Value { get; }

    public MotorOverviewDataRow(string rowHeader, string value)
    {
        this.RowHeader = rowHeader;
        this.Value = value;
    }
}
