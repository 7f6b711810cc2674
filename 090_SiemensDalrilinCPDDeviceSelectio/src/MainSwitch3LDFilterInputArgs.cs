/*
 * Adds the 3LD switch type and operator color to the main-switch input arguments. Both values are
 * appended to the CSV row and header, after the base columns.
 */
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class MainSwitch3LDFilterInputArgs : MainSwitchFilterInputArgs
    {
        #region Properties

        public SwitchType3LD SwitchType { get; set; }

        public Color3LD Color { get; set; }

        #endregion

        #region Overrides of BaseInputArgs

        public override StringBuilder GetCsv()
        {
            var csv = base.GetCsv();
            // Values are appended in the same order as the labels in GetCsvHeader, so the two
            // extra columns line up. Changing one order requires changing the other.
            DeviceFilterUtilities.AddSeperatedItem(SwitchType, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(Color, ref csv);
            return csv;
        }

        public override StringBuilder GetCsvHeader()
        {
            var builder = base.GetCsvHeader();

            DeviceFilterUtilities.AddSeperatedItem("Switch type (input)", ref builder);
            DeviceFilterUtilities.AddSeperatedItem("Color (input)", ref builder);
            return builder;
        }

        #endregion
    }
}
