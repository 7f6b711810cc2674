/*
 * Holds one immutable row of an arrangement table: a row header, the required and total texts, a
 * unit text and a status icon as image bytes. All values are fixed when the row is constructed.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing.DcLinkProxyClasses
{
    public class ArrangementData
    {
        public string RowHeader { get; }

        public string RequireColumn { get; }

        public string TotalColumn { get; }

        public string UnitColumn { get; }

        /// <summary>
        /// The constructor stores the caller's array itself, so any later change to that array
        /// shows here.
        /// </summary>
        public byte[] StatusIcon { get; }

        public ArrangementData(string rowHeader, string require, string total, string unit, byte[] icon)
        {
            this.RowHeader = rowHeader;
            this.RequireColumn = require;
            this.TotalColumn = total;
            this.UnitColumn = unit;
            this.StatusIcon = icon;
        }
    }
}
