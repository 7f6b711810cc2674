/*
 * Sets an IEC electrical load's current from the rated current of its selected power socket
 * properties, and falls back to 0 A when nothing is selected or no rated current is given.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public static class PowerSocketHelper
    {
        public static void SetLoadCurrent(ElectricalLoadIecModel load)
        {
            ArgumentValidator.AssertNotNull(() => load);

            var currentAmp = load.PowerSocket.SelectedPowerSocketProperties?.RatedCurrent;
            if (currentAmp.HasValue)
            {
                load.Current = ValueWithUnit.Create(currentAmp.Value, Unit.Ampere);
            }
            else
            {
                load.Current = ValueWithUnit.Create(0, Unit.Ampere);
            }
        }
    }
}
