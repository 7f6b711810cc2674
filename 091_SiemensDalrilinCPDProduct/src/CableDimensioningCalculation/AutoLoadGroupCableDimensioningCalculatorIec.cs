/*
 * Recalculates cable dimensioning for IEC load group circuit-breaker groups affected by a graph
 * change, storing each result and its project tree status. OnChange asserts its arguments, takes a
 * snapshot of the affected groups and calculates each in turn. For each group it looks up the
 * protector and the first infeed and sets the status to pending. An argument factory, built from
 * the data provider and the load defaults, then feeds the calculation controller. The outcome is
 * written back through the data provider and the status service. Flags on the inside calculation
 * status record whether curve data was missing or the calculation failed.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CurveDataLib.Model;
using Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation.CableDimArgsFactory;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;

namespace Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation
{
    public class AutoLoadGroupCableDimensioningCalculatorIec
    {
        private readonly ILoadGroupCbIecRepository m_LoadGroupCbIecRepository;
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
        private readonly IStatusCalculationService m_StatusCalculationService;
        private readonly ICpdDataProvider m_DataProvider;
        private readonly ICableDimensioningController m_CableDimensioningController;
        private readonly CommonInterfaces.IGraphHelper m_GraphHelper;

        public AutoLoadGroupCableDimensioningCalculatorIec(
            ILoadGroupCbIecRepository loadGroupCbIecRepository,
            ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
            IStatusCalculationService statusCalculationService,
            ICpdDataProvider dataProvider,
            ICableDimensioningController cableDimensioningController,
            CommonInterfaces.IGraphHelper graphHelper)
        {
            m_LoadGroupCbIecRepository = loadGroupCbIecRepository;
            m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
            m_StatusCalculationService = statusCalculationService;
            m_DataProvider = dataProvider;
            m_CableDimensioningController = cableDimensioningController;
            m_GraphHelper = graphHelper;
        }

        public void OnChange(IGraph graph, GraphChangeSet changes)
        {
            var sw = Stopwatch.StartNew();
            ArgumentValidator.AssertNotNull(() => graph);
            ArgumentValidator.AssertNotNull(() => changes);
            var loadGroupGroups = GetChangedLoadgroupGroups(changes);

            foreach (var loadgroupGroup in loadGroupGroups)
            {
                Calculate(graph, loadgroupGroup);
            }

            sw.Stop();
            CPDLogger.Debug($"{nameof(AutoLoadGroupCableDimensioningCalculatorIec)} took {sw.Elapsed}");
        }

        /// <summary>
        /// Requires at least one infeed for the group, since First throws on an empty sequence.
        /// </summary>
        private void Calculate(IGraph graph, IReadOnlyGroup loadgroupGroup)
        {
            var loadgroupProtector = m_LoadGroupCbIecRepository.GetloadGroupCb(loadgroupGroup);
            var infeed = m_MainCircuitEnvironmentIec.GetInfeeds(loadgroupGroup).First();

            // Without a selected device order number nothing is calculated, and neither results
            // nor status are changed.
            if (loadgroupProtector.SelectedLoadGroupCbDeviceProperties?.OrderNumber == null)
            {
                return;
            }

            m_StatusCalculationService.SetPending(loadgroupProtector.Group, CableDimensioningProjectTreeStatus.CalculationGuid);
            var calculationState = CableDimensioningProjectTreeStatus.Failed;
            // This zeroed result is kept when the calculation returns null or throws. Stored
            // results are then reset and the state stays Failed.
            var tempSavingResult =
                new CableDimensioningSavingResult(0, 0, 0, null, 0, 0, 0, 0, null, new CableDimensioning.Common.CableDimCalculationStepSkipInfo(), 0);
            var insideCalculationStatus = CalculationStatus.Ok;
            // Any exception is logged and swallowed here, so the pending status set above is still
            // replaced by UpdateResult below.
            try
            {
                var cableDimensioningResults = Calculate(loadgroupProtector, infeed, ref insideCalculationStatus);

                if (cableDimensioningResults != null)
                {
                    // The outside status is set to Ok whenever a result exists, and the inside
                    // status carries the flags gathered during Calculate. The tree state becomes
                    // Ok only when Success is true.
                    tempSavingResult = cableDimensioningResults.MapToSavingResult(false);
                    tempSavingResult.InsideCalculationStatus = insideCalculationStatus;
                    tempSavingResult.OutsideCalculationStatus = CalculationStatus.Ok;
                    if (cableDimensioningResults.Success)
                    {
                        calculationState = CableDimensioningProjectTreeStatus.Ok;
                    }
                }
            }
            catch (Exception e)
            {
                CPDLogger.Error(e, "Error during loadgroup cable dimensioning");
            }

            m_DataProvider.SetCalculationResults(loadgroupProtector, tempSavingResult, graph);
            m_StatusCalculationService.UpdateResult(loadgroupProtector.Group, CableDimensioningProjectTreeStatus.CalculationGuid, calculationState);
        }

        /// <summary>
        /// Starts from CableDimensioningResults.Failed and replaces it only with the controller's
        /// result. The ref status collects flags for the caller, which saves them with the result.
        /// </summary>
        private CableDimensioningResults Calculate(ILoadGroupCb loadgroupProtector, IInfeedIec infeed, ref CalculationStatus insideCalculationStatus)
        {
            var resultCableDimensioning = CableDimensioningResults.Failed;

            //Calculate
            var argsFactory = new LoadgroupArgFactory(m_DataProvider, loadgroupProtector, infeed, m_MainCircuitEnvironmentIec.LoadDefaultsIec);
            // The configuration is logged before the curve data check, so the devices are traced
            // even when no calculation follows.
            argsFactory.LogConfiguration();

            // Missing or invalid curve data skips the controller entirely and returns the initial
            // Failed result with MissingCurveData set.
            if (argsFactory.IsCurveDataMissing || !argsFactory.CurveDataIsValid)
            {
                insideCalculationStatus = insideCalculationStatus.SetFlag(CalculationStatus.MissingCurveData, true);
            }
            else
            {
                argsFactory.CurveDataValidator?.LogCurveInfos();
                // A CableDimensioningException from building the arguments or from calculating is
                // logged with the device configuration. The result then stays at its initial
                // value, which the Success check below judges.
                try
                {
                    var args = argsFactory.GetArgs();
                    resultCableDimensioning = m_CableDimensioningController.Calculate(args);
                }
                catch (CableDimensioningException e)
                {
                    CPDLogger.Error(e, $"Error during loadgroup cable dim Calculation (devices: {argsFactory.Configuration}");
                }

                // On failure the CalculationFailed flag is added to whatever flags are already
                // set.
                if (!resultCableDimensioning.Success)
                {
                    insideCalculationStatus = insideCalculationStatus.SetFlag(CalculationStatus.CalculationFailed, true);
                }
                else
                {
                    // On success, the let-through energy curve model from the validated curve data
                    // is appended to the result's curve data.
                    resultCableDimensioning.CurveData.Add(argsFactory.CurveDataValidator?.CurveData?.LetThroughEnergy?.Curve.Model);
                }
            }

            return resultCableDimensioning;
        }

        private IEnumerable<IReadOnlyGroup> GetChangedLoadgroupGroups(GraphChangeSet changes)
        {
            // ToArray takes the affected groups once, so the loop in OnChange works on a fixed
            // list.
            return m_GraphHelper.GetAffectedLoadGroupGroups<IEC>(changes).ToArray();
        }
    }
}
