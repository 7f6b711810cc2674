/*
 * Holds the ready-made strings for the printed section that compares two clients: a title, one
 * header per client column, a properties column header, and rows in which each
 * ParticipantValueObject pairs a row label with both clients' values.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Printing.ValueObjects
{
    public class BuildClientsPrintObject
    {
        public string Client1Header { get; set; }
        public string Client2Header { get; set; }
        public IEnumerable<ParticipantValueObject> Participants { get; set; }
        public string PropertiesHeader { get; set; }
        public string Title { get; set; }
    }

    public class ParticipantValueObject
    {
        public ParticipantValueObject(string text, string participant1, string participant2)
        {
            // The text argument is stored as Type, the row label, so callers pass the label first
            // and then the two client values.
            Type = text;
            Participant1 = participant1;
            Participant2 = participant2;
        }

        public string Participant1 { get; set; }
        public string Participant2 { get; set; }
        public string Type { get; set; }
    }
}
