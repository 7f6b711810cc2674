/*
 * Holds one immutable row of the assigned-axes table: a key, the axis name and the rated power as
 * display text.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing.DcLinkProxyClasses
{
    public class AssignmentData
    {
        public string Key { get; }

        public string AxisName { get; }

        public string FCRatedPower { get; }

        public AssignmentData(string key, string axisName, string fcRatedPower)
        {
            this.Key = key;
            this.AxisName = axisName;
            this.FCRatedPower = fcRatedPower;
        }
    }
}
