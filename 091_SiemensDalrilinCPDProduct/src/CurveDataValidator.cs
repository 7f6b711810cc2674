/*
 * Loads curve data for a feeder device configuration at a given voltage and judges whether it is
 * complete and intact before a calculation uses it. The constructor queries the SQL curve-data
 * provider once and keeps the result. IsCurveDataMissing and CurveDataIsValid are recomputed, and
 * may log, on every read. A curve counts as valid only when the file name in its header matches
 * the supplied filename and its stored hash checks out. An absent tripping curve passes, but the
 * let-through-energy curve is required.
 */
using System.Globalization;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CurveDataLib.Common;
using Siemens.Dalrilin.CurveDataLib.Security;

namespace Siemens.Dalrilin.CPD.Product
{
    public class CurveDataValidator
    {
        private readonly CableDimensioningCurveDataArgs m_CurveData;
        private readonly FeederDeviceConfiguration m_FeederConfiguration;

        /// <summary>
        /// Evaluated on each access, so every read repeats the checks and their Info logging.
        /// </summary>
        public bool IsCurveDataMissing => DetermineIfCurveDataIsMissing();

        public bool CurveDataIsValid => DetermineIfCurveDataIsValid();

        public CableDimensioningCurveDataArgs CurveData => m_CurveData;

        public CurveDataValidator(FeederDeviceConfiguration feederConfiguration, int voltage)
        {
            m_FeederConfiguration = feederConfiguration;
            var curveDataProvider = new DalrilinSqlCurveDataProvider();
            // The voltage is formatted with the invariant culture, so 400 is always passed as
            // "400" whatever the current culture is.
            m_CurveData = curveDataProvider.GetCurveData(m_FeederConfiguration, voltage.ToString(CultureInfo.InvariantCulture));
        }

        public void LogCurveInfos()
        {
            // This header line is logged even when no curve data was found; the method then
            // returns without logging any file names.
            CPDLogger.Debug("Calculate:   CurveData Filenames: ");
            if (m_CurveData == null)
            {
                return;
            }
            CPDLogger.Debug($"                            LetThroughEnergy:      {m_CurveData.LetThroughEnergy?.Curve.Model?.Header.FileName}");
            CPDLogger.Debug($"                                 Tripping oT:      {m_CurveData.Tripping_oT?.Curve.Model?.Header.FileName}");
            CPDLogger.Debug($"                                 Tripping uT:      {m_CurveData.Tripping_uT?.Curve.Model?.Header.FileName}");
            CPDLogger.Debug($"{m_CurveData.GetCurveDataInfoString()}");
        }

        /// <summary>
        /// Null curve data counts as missing. Both checks below always run so that each missing
        /// curve is logged. An absent Tripping_oT matters only for fused feeders or protectors
        /// recognised as 5SY circuit breakers.
        /// </summary>
        private bool DetermineIfCurveDataIsMissing()
        {
            if (m_CurveData == null)
            {
                return true;
            }

            bool isMissing = false;

            if (m_CurveData.LetThroughEnergy == null)
            {
                CPDLogger.Info("Calculate:   CurveData LetThroughEnergyCurve: no curve file found");
                isMissing = true;
            }

            if (m_CurveData.Tripping_oT == null)
            {
                if (m_FeederConfiguration.IsFused || CircuitBreakerProvider.IsCircuitBreaker5SY(m_FeederConfiguration.ProtectorMlfb))
                {
                    CPDLogger.Info("Calculate:   CurveData Tripping_oT: no curve file found");
                    isMissing = true;
                }
            }

            return isMissing;
        }

        private bool DetermineIfCurveDataIsValid()
        {
            if (m_CurveData == null)
            {
                return false;
            }

            bool isValid = true;

            // The LetThroughEnergy curve data must always be valid,
            // whereas the tripping curve data is only checked if it is supplied
            isValid &= ValidateCurveData(m_CurveData.LetThroughEnergy?.Curve, m_CurveData.LetThroughEnergy?.Filename);
            // The &= operator does not short-circuit, so every curve is checked and logs its hash
            // failure even after an earlier one has failed.
            isValid &= ValidateCurveData_Tripping(m_CurveData.Tripping_oT?.Curve, m_CurveData.Tripping_oT?.Filename);
            isValid &= ValidateCurveData_Tripping(m_CurveData.Tripping_uT?.Curve, m_CurveData.Tripping_uT?.Filename);

            return isValid;
        }

        /// <summary>
        /// A null curve passes, and a supplied curve must pass ValidateCurveData. Example: a null
        /// Tripping_uT gives true, while a present one whose header file name differs from filename
        /// gives false.
        /// </summary>
        private static bool ValidateCurveData_Tripping(CurveData curve, string filename)
        {
            bool isValid = false;
            if (curve != null)
            {
                if (ValidateCurveData(curve, filename))
                {
                    isValid = true;
                }
            }
            else
            {
                // CurveData is optional for ValidateCurveData_Tripping - hence flag as valid if not supplied
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// Fails when any part of the header chain is null or the filename is empty. The names are
        /// then compared with the string equality operator, which is ordinal and case-sensitive,
        /// before the hash is checked.
        /// </summary>
        private static bool ValidateCurveData(CurveData curve, string filename)
        {
            if (curve?.Model?.Header?.FileName is null || string.IsNullOrEmpty(filename))
            {
                return false;
            }

            if (curve.Model.Header.FileName != filename)
            {
                return false;
            }

            return ValidateCurveDataHash(curve);
        }

        private static bool ValidateCurveDataHash(CurveData data)
        {
            // The curve model is checked against the hash stored in its own header.
            if (!CurveFileHashHelper.IsCurveDataValid(data.Model, data.Model.Header.CurveFileHash))
            {
                CPDLogger.Info("Calculate:   CurveData verification failed");
                return false;
            }

            return true;
        }
    }
}
