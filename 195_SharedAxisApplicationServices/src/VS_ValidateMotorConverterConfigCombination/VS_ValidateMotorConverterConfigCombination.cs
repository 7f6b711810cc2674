/*
 * Looks up the allowed configuration combinations for a motor and a frequency converter.
 * JobFunction first checks that the input and both data providers exist. It then asks the
 * converter provider for order numbers and the motor provider for its order number with short
 * options. Both are passed to the system-constraints database adapter, and the rows it returns are
 * wrapped in the result. If any input piece is missing, or the converter yields no order numbers,
 * the result holds an empty list instead of null.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Shared.Axis.ApplicationServices.VS_ValidateMotorConverterConfigCombination
{
    /// <summary>
    /// Defines the <see cref="VS_ValidateMotorConverterConfigCombination" />.
    /// </summary>
    public class VS_ValidateMotorConverterConfigCombination : ServiceBase<ValidateMotorConverterConfigCombinationInput, ValidateMotorConverterConfigCombinationResult>,
        IVS_ValidateMotorConverterConfigCombination
    {
        /// <summary>
        /// Defines the <see cref="MaxRequestTableSize" />.
        /// </summary>
        private const int MaxRequestTableSize = 25;

        /// <summary>
        /// Defines the <see cref="_dbAdapterForSys" />.
        /// </summary>
        private readonly IDBAdapterForSysConstr _dbAdapterForSys;

        /// <summary>
        /// Initializes a new instance of the <see cref="VS_ValidateMotorConverterConfigCombination"/> class.
        /// </summary>
        /// <param name="serviceInfrastructure">The serviceInfrastructure<see cref="IServiceInfrastructure"/>.</param>
        /// <param name="dbAdapterForSys">The dbAdapterForSys<see cref="IDBAdapterForSysConstr"/>.</param>
        public VS_ValidateMotorConverterConfigCombination(IServiceInfrastructure serviceInfrastructure,
                                                          IDBAdapterForSysConstr dbAdapterForSys)
            : base(serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        {
            // This is the only database dependency; it is used for the combination query in
            // JobFunction.
            _dbAdapterForSys = dbAdapterForSys;
        }

        /// <summary>
        /// The JobFunction.
        /// </summary>
        /// <param name="input">The input<see cref="ValidateMotorConverterConfigCombinationInput"/>.</param>
        /// <param name="progress">The progress<see cref="CancelableProgress{int}"/>.</param>
        /// <param name="cancelToken">The cancelToken<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="ValidateMotorConverterConfigCombinationResult"/>.</returns>
        protected override ValidateMotorConverterConfigCombinationResult JobFunction(ValidateMotorConverterConfigCombinationInput input, CancelableProgress<int>? progress, CancellationToken cancelToken)
        {
            // When any required input is null, the method returns an empty list. No provider or
            // database call is made.
            if (!CheckInputParametersAreValid(input))
            {
                return new ValidateMotorConverterConfigCombinationResult(new());
            }

            // The cancel token is passed into the converter lookup. A null return skips the query
            // below and yields an empty list.
            var converterOptions = input.ConverterData.GetOrderNumbersForOptionCombinationValidation(cancelToken);
            // This may be null. The null-conditional accesses below then pass null order number
            // and options, and the query still runs.
            var orderNumberShortOption = input.MotorData.GetMotorOrderNumberWithShortOptions();

            // ToList copies the converter order numbers into a list for the adapter call.
            return new ValidateMotorConverterConfigCombinationResult(
                converterOptions is not null ?
                _dbAdapterForSys.GetMotorFreqConvConfigurationCombinations(orderNumberShortOption?.Ordernumber, orderNumberShortOption?.ShortOptions, converterOptions.OrderNumbers.ToList()) :
                new List<MotorConverterConfCombination>());
        }

        /// <summary>
        /// Returns false at the first null it meets, in the order: input, converter data, motor
        /// data.
        /// </summary>
        private bool CheckInputParametersAreValid(ValidateMotorConverterConfigCombinationInput input)
        {
            if (input is null)
            {
                return false;
            }

            if (input.ConverterData is null)
            {
                return false;
            }

            if (input.MotorData is null)
            {
                return false;
            }

            return true;
        }
    }
}
