/*
 * Holds the strings for the printed result section: a title, a description column header, one
 * header per stretch direction, and rows reusing ParticipantValueObject.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Printing.ValueObjects
{
    public class ResultPrintObject
    {
        public string DescriptionHeader { get; set; }
        public IEnumerable<ParticipantValueObject> Participants { get; set; }
        public string Stretch1to2Header { get; set; }
        public string Stretch2to1Header { get; set; }
        public string Title { get; set; }
    }
}
