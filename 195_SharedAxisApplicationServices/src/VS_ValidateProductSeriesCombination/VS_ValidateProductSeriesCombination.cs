/*
 * Decides whether a rotary motor series can be combined with a frequency converter series, or with
 * a line module series when one is given. JobFunction reads the motor's series id, rated power and
 * shaft height, and the converter's series id, rated power and frame size. IsCombinationValid
 * picks the series id to match against and fetches the constraint rows for that series pair
 * through FetchDbData. It then passes everything to AxisValidationChecks.CheckCombination, which
 * turns the answer into Ok or Error. Missing providers or missing required motor or converter data
 * give Unknown.
 */
using Shared.Axis.DomainModel;
using Shared.Axis.DomainServices;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Axis.ApplicationServices.VS_ValidateProductSeriesCombination
{
    /// <summary>
    /// Defines the <see cref="VS_ValidateProductSeriesCombination" />.
    /// </summary>
    public class VS_ValidateProductSeriesCombination : ServiceBase<ValidateProductSeriesCombinationInput, ValidateProductSeriesCombinationResult>, IVS_ValidateProductSeriesCombination
    {
        /// <summary>
        /// Passed to the base constructor together with the VeryLow task priority.
        /// </summary>
        private const int MaxRequestTableSize = 25;
        private readonly IDBAdapterForSysConstr _dbAdapterForSysConstr;

        /// <summary>
        /// Initializes a new instance of the <see cref="VS_ValidateProductSeriesCombination"/> class.
        /// </summary>
        /// <param name="serviceInfrastructure">The serviceInfrastructure<see cref="IServiceInfrastructure"/>.</param>
        /// <param name="dbAdapterForSysConstr">The dbAdapterForSysConstr<see cref="IDBAdapterForSysConstr"/>.</param>
        public VS_ValidateProductSeriesCombination(IServiceInfrastructure? serviceInfrastructure, IDBAdapterForSysConstr? dbAdapterForSysConstr)
         : base(serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        {
            _dbAdapterForSysConstr = dbAdapterForSysConstr;
        }

        /// <summary>
        /// The JobFunction.
        /// </summary>
        /// <param name="input">The input<see cref="ValidateProductSeriesCombinationInput"/>.</param>
        /// <param name="progress">The progress<see cref="CancelableProgress{int}"/>.</param>
        /// <param name="cancelToken">The cancelToken<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="ValidateProductSeriesCombinationResult"/>.</returns>
        protected override ValidateProductSeriesCombinationResult JobFunction(ValidateProductSeriesCombinationInput input, CancelableProgress<int>? progress, CancellationToken cancelToken)
        {
            // Unknown is the default. It is returned unchanged when CheckInputParameters fails.
            var result = new ValidateProductSeriesCombinationResult(ValidationResult.Unknown);
            var progressValue = 1.0;
            // Progress is reported once, as 1, before any work. This method makes no later
            // progress reports.
            progress?.Report((int)progressValue, cancelToken);

            if (CheckInputParameters(input))
            {
                (var seriesMotorId, var powerMotor, var heightMotor) = input.MotorDataProviderForAxis.GetMotorDataForSeriesCombination(cancelToken);

                // Without a motor series id there is no series pair to query. The method returns
                // Unknown before the converter data is read.
                if (seriesMotorId == null)
                {
                    result = new ValidateProductSeriesCombinationResult(ValidationResult.Unknown);
                    return result;
                }

                var converterData = input!.ConverterDataForAxis.GetConverterDataForSeriesCombination();

                // Series id, rated power and a non-empty frame size are all required. For example,
                // a frame size of "" gives Unknown.
                if (converterData == null || !converterData.SeriesId.HasValue || !converterData.RatedPower.HasValue || string.IsNullOrEmpty(converterData.FrameSize))
                {
                    result = new ValidateProductSeriesCombinationResult(ValidationResult.Unknown);
                    return result;
                }

                // This is the last cancellation check before the constraint lookup.
                cancelToken.ThrowIfCancellationRequested();

                bool valid = IsCombinationValid(seriesMotorId, powerMotor, heightMotor, converterData, input.LineModuleSeriesId, cancelToken);
                // true maps to Ok and false to Error. Unknown is reserved for the missing-data
                // exits above.
                result = new ValidateProductSeriesCombinationResult(valid ? ValidationResult.Ok : ValidationResult.Error);
            }
            return result;
        }

        /// <summary>
        /// A line module series id, when present, takes precedence over the converter's series id.
        /// For example, line module 5 with converter 7 gives 5, and a null line module with
        /// converter 7 gives 7.
        /// </summary>
        private bool IsCombinationValid(int? motorSeriesId, SZDouble? motorRatedPower, SZDouble? motorShaftHeight, ConverterDataForSeriesCombination converterData, int? lineModuleSeriesId, CancellationToken cancelToken)
        {
            ////If no LM series, the regular query is performed using converter
            int seriesIdFrequencyConverter = lineModuleSeriesId ?? converterData.SeriesId ?? -1;
            // motorSeriesId.Value relies on JobFunction having returned early for a null motor
            // series id.
            List<MotorFreqConvCombinationData> combinationDbData = FetchDbData(motorSeriesId.Value, seriesIdFrequencyConverter, cancelToken);

            // The same chosen series id is used both for the database query and for the check, so
            // the fetched rows match the pair being judged.
            return new AxisValidationChecks(null)
                .CheckCombination(motorSeriesId.Value,
                    motorRatedPower,
                    motorShaftHeight,
                    seriesIdFrequencyConverter,
                    converterData.RatedPower,
                    converterData.FrameSize,
                    combinationDbData);
        }

        private List<MotorFreqConvCombinationData> FetchDbData(int seriesIdRotaryMotor, int seriesIdFrequencyConverter, CancellationToken cancelToken)
        {
            // Checked again here so that a cancellation is honoured right before the database
            // call.
            cancelToken.ThrowIfCancellationRequested();
            return _dbAdapterForSysConstr.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(seriesIdRotaryMotor, seriesIdFrequencyConverter);
        }

        /// <summary>
        /// Only the two providers are checked here. The null checks on individual values happen
        /// later in JobFunction.
        /// </summary>
        private static bool CheckInputParameters(ValidateProductSeriesCombinationInput input)
        {
            if (input.MotorDataProviderForAxis is null)
            {
                return false;
            }

            if (input.ConverterDataForAxis is null)
            {
                return false;
            }

            return true;
        }
    }
}
