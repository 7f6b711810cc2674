/*
 * Looks up order-list data for an adapter-geared motor. The job first checks the input. It then
 * asks the configurator for the status of the built order numbers and extracts the motor
 * configuration consequences, which name the selected gearbox adapter and the gearbox short
 * description. Next it reads the gearbox's general and mechanical data for the gearbox order
 * number and lubricant, loads the adapters linked to that gearbox ID, and keeps the one whose ID
 * matches the selection. The flags encode three outcomes: (false, false) for bad input, (false,
 * true) for missing data, (true, true) with full data.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Interfaces.Database;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDataForOrderList
{
    public class GetAdapterGearedMotorDataForOrderListServiceJob : ServiceJobExBase<GetAdapterGearedMotorDataForOrderListInput, GetAdapterGearedMotorDataForOrderListResult>
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;
        private readonly IConfigurator _configurator;
        /// <summary>
        /// The configurator may be null. In that case no configuration status is requested and no
        /// adapter can be selected.
        /// </summary>
        public GetAdapterGearedMotorDataForOrderListServiceJob(IServiceInfrastructure serviceInfrastructure, IConfigurator configurator,
            IDBAdapterForMotors dbAdapterForMotors)
            : base(serviceInfrastructure)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _configurator = configurator;
        }

        public override GetAdapterGearedMotorDataForOrderListResult Execute(GetAdapterGearedMotorDataForOrderListInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // This default result is the bad-input outcome returned when the parameter check
            // fails.
            GetAdapterGearedMotorDataForOrderListResult result = new GetAdapterGearedMotorDataForOrderListResult(false, false);
            if (!CheckInputParameters(input))
            {
                return result;
            }

            result = ExtractAdapterGearBoxMotorInfo(input, cancelToken);
            return result;
        }
        private Boolean CheckInputParameters(GetAdapterGearedMotorDataForOrderListInput input)
        {
            // The identifier must exist, and its gearbox and adapter order numbers must both be
            // non-empty.
            if (input?.MotorProductDataId == null)
            {
                return false;
            }
            if (String.IsNullOrEmpty(input.MotorProductDataId.GearboxFullOrderNo) || String.IsNullOrEmpty(input.MotorProductDataId.AdapterFullOrderNo))
            {
                return false;
            }

            return true;
        }
        private GetAdapterGearedMotorDataForOrderListResult ExtractAdapterGearBoxMotorInfo(GetAdapterGearedMotorDataForOrderListInput input,
            CancellationToken cancelToken)
        {
            // Without a builder, or without a configurator, the status stays null and goes to the
            // consequence extraction as null.
            ConfigInput configInput = input.ConfigInputBuilder?.CreateConfigInput();
            IConfigurationStatus configurationStatusFromOrderList = null;
            if (configInput != null && _configurator != null)
            {
                configurationStatusFromOrderList = _configurator.GetStatus(configInput.OrderNumbers,
                    configInput.ConfigContext, configInput.CultureInfo, cancelToken);
            }
            // Cancellation is checked after the configurator call and before any database access.
            cancelToken.ThrowIfCancellationRequested();
            MotorConfigurationConsequences consequences4GearBox = ExtractMotorConfigurationConsequences.ExtractConsequences(configurationStatusFromOrderList);
            // The lubricant goes along with the gearbox order number, and both the general and the
            // mechanical data must come back.
            var (gearBoxGeneralData, gearBoxMechanicalData) = _dbAdapterForMotors.GetGearBoxGeneralAndMechanicalData(input.MotorProductDataId.GearboxFullOrderNo, input.GearLubricant);
            if (gearBoxGeneralData == null || gearBoxMechanicalData == null)
            {
                return new GetAdapterGearedMotorDataForOrderListResult(false, true);
            }
            GearBoxAdapterProductData gearBoxAdapterProductData = null;
            // The lookup is given a one-element ID list, and the returned dictionary is keyed by
            // gearbox ID.
            var gboxAdapters = _dbAdapterForMotors.GetGearboxAdaptersMatchingToGearboxIDs(new List<string>() { gearBoxGeneralData.Id }, cancelToken);
            if (gboxAdapters.ContainsKey(gearBoxGeneralData.Id))
            {
                // An adapter is chosen only when the consequences name one. The IDs are compared
                // with ordinal string equality, and the first match wins.
                if (!String.IsNullOrEmpty(consequences4GearBox?.SelectedGearboxAdapterID))
                {
                    gearBoxAdapterProductData = gboxAdapters[gearBoxGeneralData.Id].FirstOrDefault(gba => String.Equals(gba.GeneralData.Id, consequences4GearBox.SelectedGearboxAdapterID));
                }
            }
            
            
            // This is reached when the gearbox has no adapter entry, no adapter was selected, or
            // no adapter ID matched.
            if (gearBoxAdapterProductData == null)
            {
                return new GetAdapterGearedMotorDataForOrderListResult(false, true);
            }
            cancelToken.ThrowIfCancellationRequested();
            // consequences4GearBox is non-null here, because a matched adapter requires the
            // non-empty selected ID checked above.
            return new GetAdapterGearedMotorDataForOrderListResult(gearBoxGeneralData.Type,
                gearBoxGeneralData.TypeShort, gearBoxMechanicalData.Ratio, gearBoxAdapterProductData.GeneralData.Type, consequences4GearBox.GearboxShortDescription, gearBoxGeneralData.SeriesDescription, true, true);
        }
    }
}
