/*
 * Collects the data for a dimension check table covering width, height and depth. For each
 * dimension it holds a validation result, a required size and an available size. It also carries
 * the titles and header labels for the printed table. All members can be set after creation.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Commons.Printing.DcLinkProxyClasses
{
    public class ArrangementTableData
    {
        public ValidationResult WidthValidity { get; set; }

        public ValidationResult HeightValidity { get; set; }

        public ValidationResult DepthValidity { get; set; }

        /// <summary>
        /// A null required or available size means that no value was set for that dimension.
        /// </summary>
        public double? RequiredWidth { get; set; }

        public double? RequiredHeight { get; set; }

        public double? RequiredDepth { get; set; }

        public double? AvailableWidth { get; set; }

        public double? AvailableHeight { get; set; }

        public double? AvailableDepth { get; set; }

        public string ClusterTitle { get; set; }

        public string TableTitle { get; set; }

        public string WidthRowHeader { get; set; }

        public string HeightRowHeader { get; set; }

        public string DepthRowHeader { get; set; }

        public string RequireHeader { get; set; }

        public string AvailableHeader { get; set; }

        public string UnitHeader { get; set; }

        public string MilimetersConstant { get; set; }
    }
}
