/*
 * Looks up the braking resistor option in a configuration and returns three things: its values,
 * the id of its selected value, and the id of the braking module found for the base-type order
 * number. JobFunction validates the input, queries the converter database adapter, then searches
 * all option collections for the option. If any required part is missing it returns an empty
 * default result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Converter.DomainServices.Interfaces.Database;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData
{
    /// <summary>
    /// Service for getting data of braking resistor-option.
    /// </summary>
    public class SS_GetBrakingResistorConfigData : ServiceBase<GetBrakingResistorConfigDataInput, GetBrakingResistorConfigDataResult>, ISS_GetBrakingResistorConfigData
    {
        /// <summary>
        /// Passed to the base service as its request table size, along with Normal priority.
        /// </summary>
        private const int MaxRequestTableSize = 10;
        /// <summary>
        /// Matched with exact, case-sensitive string equality against each option's OptionId.
        /// </summary>
        private const string BrakingResistorOptionId = "BrakingResistor";
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;

        /// <inheritdoc />
        public SS_GetBrakingResistorConfigData(IServiceInfrastructure serviceInfrastructure, IDBAdapterForFreqConv dbAdapterForFreqConv)
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
        }

        /// <inheritdoc />
        protected override GetBrakingResistorConfigDataResult JobFunction(GetBrakingResistorConfigDataInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Both the order numbers and the config consequence must be present. The consequence
            // is not read further in this method, but a missing one still gives the empty default
            // result.
            if (input?.Configuration?.OrderNumbers is null || input?.Configuration?.ConfigConsequence is null)
            {
                return new GetBrakingResistorConfigDataResult();
            }

            cancelToken.ThrowIfCancellationRequested();

            var baseOrderNumber = input.Configuration.OrderNumbers.BaseTypeOrderNumber;
            // A null return is accepted, and its id reaches the result as null.
            var brakingModuleData = _dbAdapterForFreqConv.GetBrakingModuleDataByOrderNumber(baseOrderNumber);
            var option = GetBrakingResistorOption(input.Configuration);
            if (option is null)
            {
                return new GetBrakingResistorConfigDataResult();
            }

            var optionValues = new Dictionary<object, string>();
            var optionValueId = option.Selected.Id;
            // Maps each option value's Id to its Value. Dictionary.Add throws if two values share
            // an Id.
            foreach (var optionValue in option.OptionValueList)
            {
                optionValues.Add(optionValue.Id, optionValue.Value);
            }

            return new GetBrakingResistorConfigDataResult(optionValues, optionValueId, brakingModuleData?.Id);
        }

        private IOption GetBrakingResistorOption(IConfiguration configuration)
        {
            if (configuration is null)
            {
                return null;
            }

            // Flattens the option lists of all collections in order and takes the first match. If
            // two options carry this id, only the earlier one is used.
            return configuration.OptionCollectionList.SelectMany((x) => x.OptionList)?.FirstOrDefault((x) => x.OptionId == BrakingResistorOptionId);
        }
    }
}
