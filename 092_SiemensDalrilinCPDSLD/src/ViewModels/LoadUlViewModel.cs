/*
 * Prepares the text lines shown beside a UL load symbol, or a warning when the load cannot be
 * shown normally. The name and, if it is positive, the power are added first in every case.
 * Current values, and for a load without a feeder name also the nominal voltage, follow only when
 * the status is Ok and a load exists. Any other status, or a missing load, produces a warning view
 * model built from localized texts.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Ul specific load view model
    /// </summary>
    internal class LoadUlViewModel : LoadViewModelBase
    {
        public LoadUlViewModel(double left, double top, IElectricalLoadUl electricalLoad, ICpdService cpdService, LoadStatus loadStatus, bool showProperties, string loadFeederName, bool showWarningInfo = false)
            : base(left, top, cpdService, loadStatus, showProperties, loadFeederName)
        {
            m_ElectricalLoad = electricalLoad;
            AddDefaultProperties();

            // Both conditions must hold; a status other than Ok, or a null load even with status
            // Ok, takes the warning branch.
            if (LoadStatus == LoadStatus.Ok && m_ElectricalLoad != null)
            {
                AddElectricalProperties(m_ElectricalLoad as IElectricalLoadUl);
            }
            else
            {
                WarningViewModel = new WarningViewModel(cpdService?.PopupService, m_TextProvider.GetCurrentCultureText("LoadWarningMessage"), m_TextProvider.GetCurrentCultureText("Warning"), showWarningInfo, IconType.WarningIcon);
            }
            CPDLogger.Debug("Load component creation successful");
        }

        /// <summary>
        /// Add the minimum <see cref="PropertiesToDisplay"/> for each load, that is the loads name and loads power consumption
        /// </summary>
        private void AddDefaultProperties()
        {
            PropertiesToDisplay.Add(m_ElectricalLoad?.DisplayName);

            // A null load or null power makes the lifted comparison false, so the power line is
            // skipped, just as it is for zero or negative power.
            if (m_ElectricalLoad?.Power?.AsDouble() > 0)
                PropertiesToDisplay.Add($"P = {m_ElectricalLoad.Power?.AsString(CurrentCulture)}");
        }

        private void AddElectricalProperties(IElectricalLoadUl electricalLoadUl)
        {
            PropertiesToDisplay.Add($"FLC = {electricalLoadUl.CurrentFlc?.AsString(CurrentCulture)}");
            PropertiesToDisplay.Add($"FLA = {electricalLoadUl.CurrentFla?.AsString(CurrentCulture)}");
            // The nominal voltage is listed only when no load feeder name was given; with a null
            // electrical net the line still appears, with an empty value after "Un = ".
            if (string.IsNullOrWhiteSpace(LoadFeederName))
                PropertiesToDisplay.Add($"Un = {electricalLoadUl.ElectricalNet?.NominalVoltage.GetDescription()}");
        }
    }
}
