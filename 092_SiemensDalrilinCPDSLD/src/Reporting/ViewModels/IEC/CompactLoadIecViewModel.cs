/*
 * Collects the text lines shown beside one load in a compact IEC diagram. The constructor fills
 * PropertiesToDisplay in a fixed order: display name, power, rated current and voltage, and
 * finally the short-circuit currents from the stored cable dimensioning result. Current and
 * voltage are added only when the load status is Ok and a load is given; otherwise a
 * WarningViewModel is created in their place. The short-circuit lines also need ShowProperties and
 * a non-null result.
 */
using System.Windows;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.IEC
{
    internal class CompactLoadIecViewModel : LoadViewModelBase
    {
        private readonly CableDimensioningSavingResult m_CableDimensioningResult;
        public IElectricalLoadIec ElectricalLoad { get; set; }

        public CompactLoadIecViewModel(double left, double top, IElectricalLoadIec electricalLoad,
            ICpdService cpdService, LoadStatus loadStatus, CableDimensioningSavingResult cableDimensioningResult, bool showProperties, string loadFeederName)
            : base(left, top, cpdService, loadStatus, showProperties, loadFeederName)
        {
            m_CableDimensioningResult = cableDimensioningResult;
            ElectricalLoad = electricalLoad;

            // A null load still adds one entry here, with a null value.
            PropertiesToDisplay.Add(ElectricalLoad?.DisplayName);
            // A null load or power makes the comparison false, so the power line is skipped; power
            // is shown in kilowatts, for example 7500 W becomes a kilowatt value.
            if (ElectricalLoad?.Power?.GetRoundedDouble(Unit.Watt) > 0)
            {
                PropertiesToDisplay.Add($"P = {ElectricalLoad.Power.AsUnit(Unit.KiloWatt).AsString(CurrentCulture, true)}");
            }

            if (LoadStatus == LoadStatus.Ok && ElectricalLoad != null)
                InitProperties();
           else
            {
                WarningViewModel = new WarningViewModel(cpdService?.PopupService,
                    cpdService?.TextProvider.GetCurrentCultureText("LoadWarningMessage"),
                    cpdService?.TextProvider.GetCurrentCultureText("Warning"));
            }
            // Runs after the status branch so the short-circuit lines always come last.
            AddShortCircuitValues();
        }

        private void AddShortCircuitValues()
        {
            if (LoadStatus == LoadStatus.Ok && ElectricalLoad != null && ShowProperties)
            {
                var calculationResult = m_CableDimensioningResult;
                if (calculationResult != null)
                {
                    // A zero value is shown as "-" instead of "0 A"; any other value is rounded to
                    // whole amperes.
                    var ikMinString = calculationResult.Ikmin.AsDouble().IsZero()
                        ? "-"
                        : calculationResult.Ikmin.GetRoundString(Unit.Ampere, CurrentCulture, 0, true);

                    PropertiesToDisplay.Add($"Ikmin = {ikMinString}");

                    var ikMaxString = calculationResult.Ikmax.AsDouble().IsZero()
                        ? "-"
                        : calculationResult.Ikmax.GetRoundString(Unit.Ampere, CurrentCulture, 0, true);

                    PropertiesToDisplay.Add($"Ikmax = {ikMaxString}");
                }
            }
        }

        private void InitProperties()
        {
            
            // A null current yields "Ir = " with nothing after it.
            PropertiesToDisplay.Add($"Ir = {ElectricalLoad.Current?.AsString(CurrentCulture, true)}");
            // Nominal voltage is listed only when the load has no feeder name.
            if (string.IsNullOrWhiteSpace(LoadFeederName))
            {
                PropertiesToDisplay.Add($"Un = {ElectricalLoad.ElectricalNet?.NominalVoltage?.Minimum.AsString(CurrentCulture, true)}");
            }
        }
    }
}
