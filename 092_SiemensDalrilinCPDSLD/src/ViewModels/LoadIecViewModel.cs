/*
 * Fills the property list of a load element on IEC starters. The base class sets position and
 * status, and this constructor stores the load and the cable-dimensioning result. Name and power
 * lines are always attempted. With status Ok and a load present, current, voltage and
 * short-circuit lines follow; otherwise a warning view model with localized text is created
 * instead.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// The ViewModel for load on IEC starters.
    /// </summary>
    internal class LoadIecViewModel : LoadViewModelBase
    {
        private readonly CableDimensioningSavingResult m_CableDimensioningResult;

        public LoadIecViewModel(double left, double top, ICpdElectricalLoad loadProperties,
            ICpdService cpdService, LoadStatus loadStatus, CableDimensioningSavingResult cableDimensioningResult,
            bool showProperties, string loadFeederName, bool showWarningInfo = false) :
            base(left, top, cpdService, loadStatus, showProperties, loadFeederName)
        {
            // Both fields must be set before AddDefaultProperties runs, since the helpers read
            // them.
            m_CableDimensioningResult = cableDimensioningResult;
            m_ElectricalLoad = loadProperties;
            AddDefaultProperties();
            if (LoadStatus == LoadStatus.Ok && m_ElectricalLoad != null)
            {
                AddElectricalProperties();
                AddShortCircuitValues();
            }
            else
            {
                WarningViewModel = new WarningViewModel(
                    cpdService?.PopupService,
                    m_TextProvider.GetCurrentCultureText("LoadWarningMessage"),
                    m_TextProvider.GetCurrentCultureText("Warning"),
                    showWarningInfo);
            }
            CPDLogger.Debug("Load component creation successful", false);
        }
        #region PrivateMethod
        private void AddDefaultProperties()
        {
            PropertiesToDisplay.Add(m_ElectricalLoad?.DisplayName);
            // Power is listed only when it rounds to more than zero watts, and a null load or
            // power makes the comparison false. It is then converted to kilowatts, so 7500 W
            // appears as a 7.5 kW value.
            if (m_ElectricalLoad?.Power?.GetRoundedDouble(Unit.Watt) > 0)
                PropertiesToDisplay.Add("P = " + m_ElectricalLoad?.Power?.AsUnit(Unit.KiloWatt)?.AsString(CurrentCulture));
        }
        private void AddElectricalProperties()
        {
            PropertiesToDisplay.Add("Ir = " + m_ElectricalLoad.Current?.AsString(CurrentCulture));
            // The voltage line uses the minimum of the net's nominal voltage and is added only
            // when no load feeder name is set.
            if (string.IsNullOrWhiteSpace(LoadFeederName))
                PropertiesToDisplay.Add("Un = " + m_ElectricalLoad.ElectricalNet?.NominalVoltage?.Minimum.AsString(CurrentCulture));
        }

        private void AddShortCircuitValues()
        {
            if (ShowProperties && m_CableDimensioningResult != null)
            {
                // A zero current is shown as the localized no-value text instead of a rounded
                // ampere figure, and Ikmax below follows the same rule.
                var ikmin = m_CableDimensioningResult.Ikmin.GetDouble(Unit.Ampere).IsZero() ? m_TextProvider.GetCurrentCultureText("NoValue") : m_CableDimensioningResult.Ikmin.GetRoundString(Unit.Ampere, CurrentCulture);
                PropertiesToDisplay.Add("Ikmin = " + ikmin);
                var ikmax = m_CableDimensioningResult.Ikmax.GetDouble(Unit.Ampere).IsZero() ? m_TextProvider.GetCurrentCultureText("NoValue") : m_CableDimensioningResult.Ikmax.GetRoundString(Unit.Ampere, CurrentCulture);
                PropertiesToDisplay.Add("Ikmax = " + ikmax);
            }
        }
        #endregion
    }
}
