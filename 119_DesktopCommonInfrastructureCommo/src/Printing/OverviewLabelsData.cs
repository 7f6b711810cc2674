/*
 * Adds texts for system requirements, message center, drives data and source to the general
 * labels.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class OverviewLabelsData : GeneralLabelsData
    {
        public string SystemRequirementsText { get; set; }

        public string MessageCenterText { get; set; }

        public string DrivesDataText { get; set; }

        public string SourceText { get; set; }
    }
}
