using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDataForOrderList;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;

namespace Desktop.Motor.UI.Backend.Helpers
{
    /// <summary>
    /// Provides functionalities to retrieve and format descriptions of adapters and gearboxes based on specific criteria.
    /// </summary>
    public partial class AdapterAndGearBoxArticleDescription : IAdapterAndGearBoxArticleDescription, IArticleDescription
    {

        private readonly IServiceBase<GetAdapterGearedMotorDataForOrderListInput, GetAdapterGearedMotorDataForOrderListResult> _getMotorDataForOrderList;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly IAdapterGearedInfoExtractor<GetAdapterGearedMotorDataForOrderListResult> _adapterGearedInfoExtractor;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;

        /// <summary>
        /// Represents a class responsible for retrieving descriptions of adapters and gearboxes based on specific criteria.
        /// </summary>
        public AdapterAndGearBoxArticleDescription(
            IServiceBase<GetAdapterGearedMotorDataForOrderListInput, GetAdapterGearedMotorDataForOrderListResult> getMotorDataForOrderList,
            ISizerGlobalization sizerGlobalization,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IAdapterGearedInfoExtractor<GetAdapterGearedMotorDataForOrderListResult> adapterGearedInfoExtractor)
        {
            _getMotorDataForOrderList = getMotorDataForOrderList;
            _sizerGlobalization = sizerGlobalization;
            _adapterGearedInfoExtractor = adapterGearedInfoExtractor;
            _configInputBuilderFactory = configInputBuilderFactory;
        }


        /// <summary>
        /// Retrieves the description of an article based on the provided axis.
        /// </summary>
        /// <param name="readOnlyAxis">A read-only axis object that represents the target axis for article retrieval. If this parameter is null, an ArgumentNullException is thrown.</param>
        /// <returns>Returns a string containing the description of the article, or an empty string if the article is not valid.</returns>
        public string GetArticleDescription(IReadOnlyAxis readOnlyAxis)
        {
            if (readOnlyAxis == null)
            {
                throw new ArgumentNullException(nameof(readOnlyAxis));
            }

            // The input is built from the axis before the service call, so the axis must be
            // non-null by this point.
            var getMotorDataForOrderListInput = BuildServiceInput(readOnlyAxis);

            var motorDataResult = _getMotorDataForOrderList.RequestSync(getMotorDataForOrderListInput);

            // A missing or invalid service result yields an empty string rather than a "not
            // available" text, so the order list shows a blank description.
            if (motorDataResult == null || !motorDataResult.IsResultValid)
            {
                return string.Empty;
            }

            // A valid result that is not in the database gets the translated "not available" text
            // instead of the article text.
            if (motorDataResult.IsAvailableInDb)
            {
                return BuildDescriptionText(motorDataResult);
            }

            return _sizerGlobalization.GetTranslatedText("ID_Product_Not_Available", true);
        }

        private string BuildDescriptionText(GetAdapterGearedMotorDataForOrderListResult result)
        {
            return _adapterGearedInfoExtractor.ExtractInfo(result);
        }
    }
}
