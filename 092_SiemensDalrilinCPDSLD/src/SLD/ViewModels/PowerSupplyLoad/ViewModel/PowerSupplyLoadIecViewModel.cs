// Missing type of this part, written from its callers (IecSldComponentCreator, PowerSupplyLoadSldComponentStrategy,
// the compact report diagram, 089's report object creator): the IEC power-supply load with its SITOP data.
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.PowerSupplyLoad.ViewModel
{
    /// <summary>
    /// Lists the supply's name, the selected SITOP's article number, output voltage and current and type, as the load
    /// factory does for the load type symbol; the short-circuit currents at the supply follow on request.
    /// </summary>
    public class PowerSupplyLoadIecViewModel : PowerSupplyLoadBaseViewModel
    {
        private readonly IElectricalLoadIec m_ElectricalLoadIec;
        private readonly CableDimensioningSavingResult m_CalculationResult;

        public PowerSupplyLoadIecViewModel(IElectricalLoadIec electricalLoadIec, ICpdService cpdService, string loadFeederName,
            bool isFromReport, CableDimensioningSavingResult calculationResult)
            : base(electricalLoadIec, cpdService, loadFeederName, isFromReport)
        {
            m_ElectricalLoadIec = electricalLoadIec;
            m_CalculationResult = calculationResult;
            if (electricalLoadIec == null)
            {
                return;
            }

            LoadIcon = IconFactory.GetPowerSupplyLoadIcon(electricalLoadIec.Pole);
            PowerSupplyLoadModel powerSupply = electricalLoadIec.PowerSupply;
            PropertiesToDisplay.Add(powerSupply?.Name ?? electricalLoadIec.DisplayName);
            if (m_LoadStatus != LoadStatus.Ok)
            {
                AddWarning();
                return;
            }

            var sitop = powerSupply?.SelectedSitopDevice;
            if (sitop == null)
            {
                return;
            }

            PropertiesToDisplay.Add(sitop.ArticleNumber);
            if (sitop.MainCircuitCurrent > 0 && electricalLoadIec.ElectricalNet != null)
            {
                var effectiveVoltage = new IecNetVoltage(electricalLoadIec.ElectricalNet.NominalVoltage.Minimum.AsInt())
                    .GetEffectiveVoltage(electricalLoadIec.Pole);
                PropertiesToDisplay.Add($"{effectiveVoltage} V / {sitop.MainCircuitCurrent} A");
            }

            PropertiesToDisplay.Add(sitop.PowerSupplyType ?? "");
        }

        /// <summary>
        /// Adds Ik1min and Ik1max (single-phase supply) or Ik3max when properties are shown and a result exists; a zero
        /// current shows the no-value text.
        /// </summary>
        public void AddShortCircuitValues(bool showProperties)
        {
            if (!showProperties || m_CalculationResult == null || m_LoadStatus != LoadStatus.Ok)
            {
                return;
            }

            string ikMin = GetValueOrNoValueText(m_CalculationResult.Ikmin);
            string ikMax = GetValueOrNoValueText(m_CalculationResult.Ikmax);
            if (ikMin == null || ikMax == null)
            {
                return;
            }

            string ikMaxLabel = m_ElectricalLoadIec.IsSinglePhaseLoad() ? Strings.Ik1max : Strings.Ik3max;
            PropertiesToDisplay.Add(Strings.Ik1min + " = " + ikMin);
            PropertiesToDisplay.Add(ikMaxLabel + " = " + ikMax);
        }

        private string GetValueOrNoValueText(ValueWithUnit value)
        {
            if (value == null)
            {
                return null;
            }

            return value.GetDouble(Unit.Ampere).IsZero()
                ? m_CpdService?.TextProvider?.GetCurrentCultureText("NoValue")
                : value.GetRoundString(Unit.Ampere, m_CurrentCulture);
        }
    }
}
