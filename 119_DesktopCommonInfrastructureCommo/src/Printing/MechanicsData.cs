/*
 * Collects the printable mechanics section: an image, grouped parameter rows, and typed tables for
 * gears, editor objects and transmission. No member is initialized here, so each stays null until
 * it is assigned.
 */
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class MechanicsData
    {
        public byte[] MechanicsImage { get; set; }

        public List<DataRowList<ParameterRow>> ParameterList { get; set; }

        public PrintableTableGeneric<GearRow, GearTableHeader> Gears { get; set; }

        public PrintableTableGeneric<ObjectsEditorRow, ObjectEditorTableHeader> ObjectsEditor { get; set; }

        public PrintableTableGeneric<TransmissionRow, TransmissionTableHeader> Transmission { get; set; }
    }
}
