/*
 * Holds one immutable name and power text pair for the power table.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing.DcLinkProxyClasses
{
    public class PowerTableData
    {
        public string Name { get; }

        public string Power { get; }

        public PowerTableData(string name, string power)
        {
            this.Name = name;
            this.Power = power;
        }
    }
}
