/*
 * Collects everything printed for the motor overview. This includes the header texts, product
 * image, catalog table, typed operation point table, operational key-value data, characteristic
 * curve image and datasheet link. Every member starts null until it is set.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class MotorOverviewData
    {
        public string HeaderText { get; set; }

        public string MotorPropertiesHeaderText { get; set; }

        public string MotorOutputHeaderText { get; set; }

        public byte[] ProductImage { get; set; }

        public PrintableTable<MotorOverviewDataRow> CatalogData { get; set; }

        public PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader> OperationPointsData { get; set; }

        public TableData OperationalData { get; set; }

        public byte[] CharacteristicCurve { get; set; }

        public DatasheetObject DatasheetLink { get; set; }
    }
}
