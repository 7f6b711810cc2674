/*
 * Looks up one frequency converter by the requested DataId and copies its general, environmental
 * and electrical data into a DEV_GetDetails4DeveloperResult. The service runs on ServiceBase with
 * high task priority. JobFunction reports a first progress step, checks the input, queries
 * _dbAdapterForFreqConv, and fills the result field by field, throwing an exception when the ID
 * matches no product.
 */
using System;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer
{
    public class SS_DEV_GetDetails4Developer : ServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>, ISS_DEV_GetDetails4Developer
    {
        #region "Constructors"
        /// <summary>
        /// Database access for frequency converters, supplied by the constructor and used only in
        /// JobFunction.
        /// </summary>
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        /// <summary>
        /// Passed to ServiceBase as its third constructor argument, together with
        /// TaskPriority.High.
        /// </summary>
        private const int MaxRequestTableSize = 1;

        public SS_DEV_GetDetails4Developer(IServiceInfrastructure serviceInfrastructure, IDBAdapterForFreqConv dbAdapterForFreqConv)
            : base(serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
        {
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
        }
        #endregion

        #region "Override Methods"
        /// <summary>
        /// Returns a result holding only defaults when the input has no DataId, without touching
        /// the database; otherwise the result carries the product's values. Progress is reported
        /// only once, with value 1, before any work starts.
        /// </summary>
        protected override DEV_GetDetails4DeveloperResult JobFunction(DEV_GetDetails4DeveloperInput input, CancelableProgress<int>? progress, CancellationToken cancelToken)
        {
            var serviceResult = new DEV_GetDetails4DeveloperResult();

            var currentProgress = 1D;
            progress?.Report((int)currentProgress, cancelToken);

            if (CheckInputParameters(input))
            {
                var freqConv = _dbAdapterForFreqConv.GetFrequencyConverterByID(input.DataId);
                // A missing product raises NullReferenceException with a message instead of
                // returning the default result, so callers can tell an unknown ID apart from an
                // absent one.
                if (freqConv == null)
                {
                    throw new NullReferenceException("Product for DataId could not be found!");
                }

                serviceResult.DataID_BaseType = freqConv.DataId.DataIdBaseType;
                serviceResult.Series = freqConv.GeneralData.Series;
                serviceResult.SeriesID = freqConv.GeneralData.SeriesId;
                serviceResult.OrderNumber = freqConv.GeneralData.OrderNumber;
                // The product's short options become AdditionalOrderNumber.
                serviceResult.AdditionalOrderNumber = freqConv.GeneralData.ShortOptions;
                serviceResult.SeriesDescription = freqConv.GeneralData.SeriesDescription;
                // Enum-valued construction, cooling method and configuration are stored as their
                // ToString names.
                serviceResult.TypeOfConstruction = freqConv.GeneralData.TypeOfConstruction.ToString();
                serviceResult.FrameSize = freqConv.GeneralData.FrameSize;
                serviceResult.CoolingMethod = freqConv.GeneralData.CoolingMethod.ToString();
                serviceResult.Configuration = freqConv.GeneralData.Configuration.ToString();

                serviceResult.MaxAltitude = freqConv.EnvironmentalConstraints.MaxAltitude;
                serviceResult.MaxAmbientTemperature = freqConv.EnvironmentalConstraints.MaxAmbientTemperature;
                serviceResult.MinCoolantTemperature = freqConv.EnvironmentalConstraints.MinCoolantTemperature;
                serviceResult.MaxCoolantTemperature = freqConv.EnvironmentalConstraints.MaxCoolantTemperature;

                serviceResult.RatedCurrent = freqConv.ElectricalData.RatedCurrent;
                serviceResult.RatedPower = freqConv.ElectricalData.RatedPower;
                serviceResult.MaxCurrent = freqConv.ElectricalData.MaxCurrent;

                serviceResult.MinLineVoltage = freqConv.EnvironmentalConstraints.MinLineVoltage;
                serviceResult.MaxLineVoltage = freqConv.EnvironmentalConstraints.MaxLineVoltage;
                serviceResult.MainsPhases = freqConv.EnvironmentalConstraints.MainsPhases;

                serviceResult.ReferenceVoltage = freqConv.ElectricalData.ReferenceVoltage;
                serviceResult.OutputVoltageWithoutPulseEdgeModulation = freqConv.ElectricalData.OutputVoltageWithoutPulseEdgeModulation;
                serviceResult.OutputVoltageWithPulseEdgeModulation = freqConv.ElectricalData.OutputVoltageWithPulseEdgeModulation;
                serviceResult.DCLinkVoltage = freqConv.ElectricalData.DCLinkVoltage;
                serviceResult.DCLinkControlled = freqConv.ElectricalData.DCLinkControlled;

                serviceResult.CompactDeviceWithConverter = freqConv.GeneralData.CompactDeviceWithConverter;
            }
            return serviceResult;
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Only a null DataId fails the check; any non-null DataId passes, whatever its contents,
        /// and goes on to the database query.
        /// </summary>
        private static bool CheckInputParameters(DEV_GetDetails4DeveloperInput input)
        {
            if (input.DataId == null)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
