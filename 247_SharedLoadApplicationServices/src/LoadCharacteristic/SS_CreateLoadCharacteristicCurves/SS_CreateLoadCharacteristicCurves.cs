/*
 * Builds load characteristic curves from a load characteristic inside a scheduled service. Unlike
 * the job-based services, the work sits in an overridden JobFunction, which reports progress,
 * checks for cancellation and fills the result's curve collection through a new CurveCalculator.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainServices.Commons.LoadCalculations;
using System.Threading;

namespace Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves
{
    /// <summary>
    /// Passes normal priority and a limit of 5 to the base class, the same values as the
    /// constant-load service.
    /// </summary>
    public class SS_CreateLoadCharacteristicCurves : ServiceBase<CreateLoadCharacteristicCurvesInput, CreateLoadCharacteristicCurvesResult>, ISS_CreateLoadCharacteristicCurves
    {
        #region Members

        // ------------------------------------------------------------------------
        private const int MaxRequestTableSize = 5;

        #endregion Members

        // ------------------------------------------------------------------------
        /// <summary>
        /// ctr
        /// </summary>
        /// <param name="serviceInfrastructure"></param>
        public SS_CreateLoadCharacteristicCurves(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }

        // ------------------------------------------------------------------------
        /// <summary>
        /// Calculate the load characteristic curves
        /// </summary>
        protected override CreateLoadCharacteristicCurvesResult JobFunction(CreateLoadCharacteristicCurvesInput input,
                                                   CancelableProgress<int> progress,
                                                   CancellationToken cancelToken)
        {
            progress?.Report(0, cancelToken);
            CreateLoadCharacteristicCurvesResult result = new CreateLoadCharacteristicCurvesResult();
            // A cancellation requested before the calculation ends the job here with an
            // OperationCanceledException, so no curves are computed.
            cancelToken.ThrowIfCancellationRequested();
            // Without a load characteristic, the result keeps whatever CurveDataSeriesCollection
            // its constructor set, and progress still reaches 100.
            if (input.LoadCharacteristic != null)
            {
                CurveCalculator loadCharacteristicCurvesDataSeriesCalculation = new CurveCalculator();
                // Each call creates its own calculator instance and assigns the collection it
                // returns directly to the result.
                result.CurveDataSeriesCollection = loadCharacteristicCurvesDataSeriesCalculation.CreateLoadCharacteristicCurves(input.LoadCharacteristic);
            }
            progress?.Report(100, cancelToken);
            return result;
        }
    }
}
