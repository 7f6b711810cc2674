/*
 * Builds the requirement rows that the UI shows for a frequency converter. GetRequirementsData
 * reads the converter application requirements and turns each current into an output value through
 * the inherited GetCurrentValue. It sorts the rows into three lists, main load, cyclic load and
 * electrical data, and wraps them in one RequirementsModelUI. A null model, or any model that is
 * not a ConverterRequirementsModel, yields RequirementsModelUI.Empty.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.Models;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.FrequencyConverter;
using UnitGroup = Siemens.Sizer.UnitHandling.Ids.UnitGroupId;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Models
{
    public class FreqConvRequirementFactory : BaseRequirementFactory
    {
        private readonly ISizerGlobalization _globalization;

        public FreqConvRequirementFactory(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        public override RequirementsModelUI GetRequirementsData(BaseRequirementsModel requirementsModel)
        {
            // A null model counts as not pending. The flag is copied into every row built below.
            var pending = requirementsModel?.Pending == true;
            // The property pattern fails on null, so a missing model, an error, or unavailable
            // requirements all give false. Each GetCurrentValue call receives this flag.
            var available = requirementsModel is { ErrorOccurred: false, RequirementsAvailable: true };
            
            var requirements = RequirementsModelUI.Empty;

            if (requirementsModel is ConverterRequirementsModel converterRequirements)
            {
                var effectiveCurrent = GetCurrentValue(converterRequirements.ConverterApplicationRequirements.EffectiveCurrent, available);
                var maxCurrent = GetCurrentValue(converterRequirements.ConverterApplicationRequirements.MaxCurrent, available);
                var maxRegenerativeCurrent = GetCurrentValue(converterRequirements.ConverterApplicationRequirements.MaxRegenerativeCurrent, available);
                var motorRatedCurrent = GetCurrentValue(converterRequirements.ConverterApplicationRequirements.MotorRatedCurrent, available);
                // The stall current is computed for every converter but only shown for servo
                // applications.
                var motorStallCurrent = GetCurrentValue(converterRequirements.ConverterApplicationRequirements.MotorStallCurrent?.Value, available);
                // The voltage is wrapped directly instead of going through GetCurrentValue, so its
                // value does not depend on the available flag.
                var lowestSupplyVoltage = new NumericOutputValue(converterRequirements.ConverterApplicationRequirements.LowestSupplyVoltage, UnitGroup.Voltage);
                
                var mainLoadData = new List<DetailModel>();
                var cyclicLoadData = new List<DetailModel>();
                var electricalData = new List<DetailModel>();
                
                mainLoadData.Add(new("ID_EffectiveCurrent", effectiveCurrent, pending));
                mainLoadData.Add(new("ID_MaximumCurrent", maxCurrent, pending));
                mainLoadData.Add(new("ID_MaximumRegenerativeCurrent", maxRegenerativeCurrent, pending));

                cyclicLoadData.Add(new("ID_MotorRatedCurrent", motorRatedCurrent, pending));
                // For a servo the cyclic list holds two rows, rated and stall current. Otherwise
                // it holds only the rated-current row.
                if (converterRequirements.ConverterApplicationRequirements.IsServo)
                {
                    cyclicLoadData.Add(new("ID_MotorStallCurrent", motorStallCurrent, pending));
                }

                var supplyVoltage = new DetailModel("ID_PermanentlyDivergentSupplyVoltage", lowestSupplyVoltage, pending);
                // The supply voltage row is the only row in these lists that carries an info
                // tooltip.
                supplyVoltage.InfoIcon = new InfoTooltip(true, "ID_Converter_Requirements_SupplyVoltage_Tooltip", _globalization);
                electricalData.Add(supplyVoltage);

                requirements = new(mainLoadData, cyclicLoadData, electricalData);
            }
            
            return requirements;
        }
    }
}
