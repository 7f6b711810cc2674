/*
 * Names a power supply load and holds its selected device data, which starts as an empty object
 * rather than null.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class PowerSupplyLoadModel
    {
        public string Name { get; set; }
        [DeviceSelectionRelevant]
        public SitopProperties SelectedSitopDevice { get; set; } = new SitopProperties();

    }
}
