/*
 * Checks a loaded project by comparing each feeder's saved cable-dimensioning data with freshly
 * calculated data, and records the differences in a ProjectValidationResult. ValidateProject runs
 * the checks: IEC feeders get a curve-data check and a dimensioning comparison, while UL feeders
 * get only the dimensioning comparison. Along the way it marks feeders with a missing or failed
 * saved result as Failed, and it clears the per-group migration flag in session storage.
 * SetWarningsToFeeders is called separately with a result such as the one ValidateProject returns,
 * and flags each listed feeder's saved calculation as changed.
 */
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation;
using Siemens.Dalrilin.CurveDataLib.Common;
using Siemens.Dalrilin.CurveDataLib.Security;

namespace Siemens.Dalrilin.CPD.Product
{
    using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

    /// <inheritdoc />
    public class ProjectValidator : IProjectValidator
    {
        private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
        private readonly ICpdDataProvider m_CpdDataProvider;
        private readonly ICurveDataProvider m_CurveDataProvider;
        private readonly ICableDimensioningHelperIec m_CableDimensioningHelperIec;
        private readonly ICableDimensioningHelperUl m_CableDimensioningHelperUl;
        private readonly IInfeedIecHelper m_InfeedHelper;
        /// <summary>
        /// Per-session store keyed by load feeder group; validation reads the
        /// "CableDimensioningChangeTriggerByMigration" flag from it and removes it.
        /// </summary>
        private readonly IPersistentStorage m_SessionStorage;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectValidator"/> class.
        /// </summary>
        public ProjectValidator(ICpdMainCircuitEnvironments mainCircuitEnvironments, ICpdDataProvider cpdDataProvider, ICurveDataProvider curveDataProvider,
            ICableDimensioningHelperIec cableDimensioningHelperIec, ICableDimensioningHelperUl cableDimensioningHelperUl, IInfeedIecHelper infeedHelper, IPersistentStorage sessionStorage)
        {
            m_MainCircuitEnvironments = mainCircuitEnvironments;
            m_CpdDataProvider = cpdDataProvider;
            m_CurveDataProvider = curveDataProvider;
            m_CableDimensioningHelperIec = cableDimensioningHelperIec;
            m_CableDimensioningHelperUl = cableDimensioningHelperUl;
            m_InfeedHelper = infeedHelper;
            m_SessionStorage = sessionStorage;
        }

        /// <inheritdoc />
        public IProjectValidationResult ValidateProject()
        {
            var result = new ProjectValidationResult();
            // IEC infeed settings come from the infeed helper, while UL infeed settings come from
            // the UL environment itself.
            var iecFeeders = this.m_MainCircuitEnvironments.Iec.GetFeeders();

            foreach (var feeder in iecFeeders)
            {
                var infeedSettings = m_InfeedHelper.GetInfeedSettings(feeder);
                ValidateCurveData(feeder, infeedSettings, result);
                ValidateCableDimensioningResult(feeder, infeedSettings, result);
            }

            // UL feeders have no curve-data or hash check here, only the dimensioning comparison.
            var ulFeeders = this.m_MainCircuitEnvironments.Ul.GetFeeders();
            foreach (var feeder in ulFeeders)
            {
                var infeedSettings = m_MainCircuitEnvironments.Ul.GetInfeed(feeder);
                ValidateCableDimensioningResult(feeder, infeedSettings, result);
            }

            return result;
        }

        /// <inheritdoc />
        public void SetWarningsToFeeders(IProjectValidationResult validationResult)
        {
            // Rejects a null result before either loop dereferences it.
            ArgumentValidator.AssertNotNull(() => validationResult);

            foreach (var feeder in validationResult.AllIecFeedersWithChanges)
            {
                // Sets the status stored under the calculation GUID to
                // SavedCalculationResultChanged for every IEC feeder the result reports as
                // changed.
                m_MainCircuitEnvironments.Iec.UpdateResult(feeder, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.SavedCalculationResultChanged);
            }

            foreach (var feeder in validationResult.AllUlFeedersWithChanges)
            {
                m_MainCircuitEnvironments.Ul.UpdateResult(feeder, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.SavedCalculationResultChanged);
            }
        }

        private void ValidateCurveData(IFeederIec feeder, IInfeedIec infeedSettings, ProjectValidationResult result)
        {
            // The lookup voltage is the minimum nominal voltage, formatted with the invariant
            // culture so the curve lookup does not depend on the current UI culture.
            var voltage = infeedSettings.ElectricalNet.NominalVoltage.Minimum.AsDisplayValue(System.Globalization.CultureInfo.InvariantCulture, false);
            var actualCurve = GetActualCurve(new FeederDeviceConfiguration(feeder), voltage);
            var savedCurve = GetSavedCurve(feeder);
            bool savedCurveAvailable = savedCurve != null;
            bool actualCurveAvailable = actualCurve != null;
            // The hash check runs independently of the curve comparison, so one feeder can land in
            // both the invalid-hash list and a curve-difference list.
            if (!CheckHashValueOfSavedCurve(feeder))
            {
                result.IecFeedersWithInvalidHash.Add(feeder);
            }

            // Only two cases are recorded: both curves present but unequal, or only the saved
            // curve present. A curve found now with none saved, or neither present, is not
            // reported.
            if (actualCurveAvailable && savedCurveAvailable)
            {
                // SequenceEqual is order-sensitive, so sequences of different length or with
                // reordered values count as a difference.
                var xValuesEqual = savedCurve.Ex.SequenceEqual(actualCurve.Ex);
                var yValuesEqual = savedCurve.Ey.SequenceEqual(actualCurve.Ey);

                if (!xValuesEqual || !yValuesEqual)
                {
                    result.IecFeedersWithDifferentCuveData.Add(feeder);
                }
            }
            else if (!actualCurveAvailable && savedCurveAvailable)
            {
                result.IecFeedersWithLostCurveData.Add(feeder);
            }
        }

        private void ValidateCableDimensioningResult(IFeederIec feeder, IInfeedIec infeedSettings, ProjectValidationResult validationResult)
        {
            var load = feeder.AssociatedLoad;

            // User-defined loads without a short-circuit protection device are skipped entirely;
            // if UserDefinedConfig is null, the comparison is false and the feeder is still
            // checked.
            if (load.IsUserDefinedLoad && (feeder.UserDefinedConfig?.ShortCircuitProtectionDeviceType == ShortCircuitProtectionDeviceType.None))
            {
                return;
            }

            // The TryCalculate return value is ignored, and whatever it writes to calculatedResult
            // is compared as it is.
            m_CableDimensioningHelperIec.TryCalculate(load, feeder, infeedSettings, out CableDimensioningSavingResult calculatedResult);
            var savedResult = m_CpdDataProvider.GetCalculationResult(feeder);

            // A missing saved result is replaced by an all-default one, so the comparer always
            // receives a non-null saved value.
            bool isChangedByUser = !IsCalculatedResultEqualToSaved(
                savedResult ?? new CableDimensioningSavingResult(default, default, default, default, default, default, default, default),
                calculatedResult);
            // If the flag is absent, TryGetValue leaves triggerByMigration false and only a real
            // difference reports the feeder.
            m_SessionStorage.TryGetValue(feeder.LoadFeederGroup, "CableDimensioningChangeTriggerByMigration", out bool triggerByMigration);

            if (isChangedByUser || triggerByMigration)
            {
                validationResult.IecFeedersWithDifferentCableDimensioningResult.Add(feeder);
            }

            // Reset the trigger by migration after being checked complete
            m_SessionStorage.Remove(feeder.LoadFeederGroup, "CableDimensioningChangeTriggerByMigration");

            // The null test must come first because IsCalculationResultInvalid dereferences the
            // result; a missing result also counts as Failed.
            if (savedResult == null || IsCalculationResultInvalid(savedResult))
            {
                m_MainCircuitEnvironments.Iec.UpdateResult(feeder, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.Failed);
            }
        }

        private void ValidateCableDimensioningResult(IFeederUl feeder, IInfeedUl infeedSettings, ProjectValidationResult validationResult)
        {
            var load = feeder.AssociatedLoad;

            m_CableDimensioningHelperUl.TryCalculate(load, feeder, infeedSettings, out CableDimensioningSavingResultUl calculatedResult);
            var savedResult = m_CpdDataProvider.GetCalculationResult(feeder);

            // Unlike the IEC path, a null saved result is passed straight to the UL comparer
            // without a default substitute.
            if (!IsCalculatedResultEqualToSaved(savedResult, calculatedResult))
            {
                validationResult.UlFeedersWithDifferentCableDimensioningResult.Add(feeder);
            }

            // Same Failed marking as the IEC path: a missing result or any failed or
            // not-calculated status.
            if (savedResult == null || IsCalculationResultInvalid(savedResult))
            {
                m_MainCircuitEnvironments.Ul.UpdateResult(feeder, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.Failed);
            }
        }

        private static bool IsCalculatedResultEqualToSaved(CableDimensioningSavingResult savedResult, CableDimensioningSavingResult calculatedResult)
        {
            // Equality is defined by the notable-change comparer, not by reference or full field
            // equality, so only the differences it treats as notable cause a report.
            var comparer = new CableDimensioningSavingResultNotableChangeComparer();
            return comparer.Equals(savedResult, calculatedResult);
        }

        private static bool IsCalculatedResultEqualToSaved(CableDimensioningSavingResultUl savedResult, CableDimensioningSavingResultUl calculatedResult)
        {
            var comparer = new CableDimensioningSavingResultNotableChangeComparerUl();
            // The UL comparer is a separate type because UL results are a separate type from IEC
            // results.
            return comparer.Equals(savedResult, calculatedResult);
        }

        private DataPoints? GetSavedCurve(IFeederIec feeder)
        {
            // This is a second fetch of the saved result for the same feeder;
            // CheckHashValueOfSavedCurve fetches it a third time.
            var result = m_CpdDataProvider.GetCalculationResult(feeder);

            // Only the first used curve file is considered; a null at any step of the chain yields
            // null, which counts as no saved curve.
            return result?.UsedCurveFiles?.FirstOrDefault()?.Data?.Points;
        }

        private DataPoints? GetActualCurve(FeederDeviceConfiguration config, string voltage)
        {
            var curveData = m_CurveDataProvider.GetCurveData(config, voltage);

            // Only the let-through energy curve is compared; curve data without it is treated as
            // no actual curve.
            if (curveData?.LetThroughEnergy?.Curve != null)
            {
                return curveData.LetThroughEnergy.Curve;
            }

            return null;
        }

        private bool CheckHashValueOfSavedCurve(IFeederIec feeder)
        {
            var cableDimensioningSavingResult = m_CpdDataProvider.GetCalculationResult(feeder);

            // With no saved result or no curve file there is nothing to verify, so the method
            // returns true and nothing is reported.
            var curveFileModel = cableDimensioningSavingResult?.UsedCurveFiles?.FirstOrDefault();

            if (curveFileModel != null)
            {
                // A missing header passes a null hash to the helper, which then decides validity.
                var isCurveFileHashValid = CurveFileHashHelper.IsCurveDataValid(curveFileModel, curveFileModel.Header?.CurveFileHash);

                if (!isCurveFileHashValid)
                {
                    CPDLogger.Info($"ProjectValidator:   Saved CurveData could not be verified");
                    return false;
                }
            }
            return true;
        }

        private static bool IsCalculationResultInvalid(CableDimensioningSavingResult result)
        {
            bool hasFailed = false;
            // The result is invalid if either the inside or the outside status carries
            // CalculationFailed or NotCalculated; any one of these four flags is enough.
            if (result.InsideCalculationStatus.HasFlag(CPD.Common.CalculationStatus.CalculationFailed)
                || result.InsideCalculationStatus.HasFlag(CPD.Common.CalculationStatus.NotCalculated)
                || result.OutsideCalculationStatus.HasFlag(CPD.Common.CalculationStatus.CalculationFailed)
                || result.OutsideCalculationStatus.HasFlag(CPD.Common.CalculationStatus.NotCalculated))
            {
                hasFailed = true;
            }
            return hasFailed;
        }

        private static bool IsCalculationResultInvalid(CableDimensioningSavingResultUl result)
        {
            bool hasFailed = false;
            // Mirrors the IEC check for the UL result type; keep both in step when the status
            // rules change.
            if (result.InsideCalculationStatus.HasFlag(CPD.Common.CalculationStatus.CalculationFailed)
                || result.InsideCalculationStatus.HasFlag(CPD.Common.CalculationStatus.NotCalculated)
                || result.OutsideCalculationStatus.HasFlag(CPD.Common.CalculationStatus.CalculationFailed)
                || result.OutsideCalculationStatus.HasFlag(CPD.Common.CalculationStatus.NotCalculated))
            {
                hasFailed = true;
            }
            return hasFailed;
        }
    }
}
