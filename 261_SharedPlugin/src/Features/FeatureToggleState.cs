/*
 * Takes a one-time snapshot of feature modes as plain booleans and hands them out as properties or
 * as a name-to-value dictionary. The service-based constructor asks the feature service for each
 * feature's current mode and stores true only when it equals that feature's EnabledMode. The
 * properties are get-only, so an existing object does not see later mode changes.
 */
using System.Collections.Generic;
using System.Reflection;
using Cyravex.Shared.FeatureFlag;
using Shared.Common.DomainModel.Commons;

namespace Shared.Plugin.Features
{
    public class FeatureToggleState : IFeatureToggleState
    {
        #region Public Methods

        /// <summary>
        /// Inside this class the bare names refer to the properties, so each feature class is
        /// reached through the Features namespace prefix. With a null featureService, the
        /// null-conditional call gives null and the flags end up false.
        /// </summary>
        public FeatureToggleState(IFeatureService featureService)
        {
            EnableArticleTextLogging = featureService?.GetMode(Features.EnableArticleTextLogging.Instance) ==
                                       Features.EnableArticleTextLogging.EnabledMode;
            BearingLifetimeExpert = featureService?.GetMode(Features.BearingLifetimeExpert.Instance) ==
                                    Features.BearingLifetimeExpert.EnabledMode;
            UsePrintRedesignMode = featureService?.GetMode(Features.UsePrintRedesignMode.Instance) ==
                                   Features.UsePrintRedesignMode.EnabledMode;
            LinearMotorAirGap = featureService?.GetMode(Features.LinearMotorAirGap.Instance) ==
                                Features.LinearMotorAirGap.EnabledMode;
            DynamicBrakeCheck4ServoMotor = featureService?.GetMode(Features.DynamicBrakeCheck4ServoMotor.Instance) ==
                                           Features.DynamicBrakeCheck4ServoMotor.EnabledMode;
            ShowConverterLimitAtMotor = featureService?.GetMode(Features.ShowConverterLimitAtMotor.Instance) ==
                                        Features.ShowConverterLimitAtMotor.EnabledMode;
            EnableWebDummiesView = featureService?.GetMode(Features.EnableWebDummiesView.Instance) ==
                                   Features.EnableWebDummiesView.EnabledMode;
            ELVFutureProductSeries = featureService?.GetMode(Features.ELVFutureProductSeries.Instance) ==
                                     Features.ELVFutureProductSeries.EnabledMode;
            ELVIntegratedConverter = featureService?.GetMode(Features.ELVIntegratedConverter.Instance) ==
                                     Features.ELVIntegratedConverter.EnabledMode;
            EnableCU3203 = featureService?.GetMode(Features.EnableCU3203.Instance) ==
                           Features.EnableCU3203.EnabledMode;
            EnableGeared1FZ1 = featureService?.GetMode(Features.EnableGeared1FZ1.Instance) ==
                               Features.EnableGeared1FZ1.EnabledMode;
        }

        /// <summary>
        /// Leaves all eleven flags at their default of false.
        /// </summary>
        public FeatureToggleState()
        {
        }

        #endregion Public Methods


        #region Public Properties

        public bool BearingLifetimeExpert { get; }
        public bool EnableArticleTextLogging { get; }
        public bool UsePrintRedesignMode { get; }
        public bool LinearMotorAirGap { get; }
        public bool DynamicBrakeCheck4ServoMotor { get; }
        public bool ShowConverterLimitAtMotor { get; }
        public bool EnableWebDummiesView { get; }
        public bool ELVFutureProductSeries { get; }

        public bool ELVIntegratedConverter { get; }
        public bool EnableCU3203 { get; }
        public bool EnableGeared1FZ1 { get; }

        #endregion Public Properties

        /// <summary>
        /// Collects every public property of the runtime type whose value is a bool, keyed by
        /// property name. On this class that means the eleven flags; for example, an enabled
        /// bearing lifetime expert yields "BearingLifetimeExpert" -&gt; true. Because GetType is
        /// used, properties added by a derived type are included as well.
        /// </summary>
        public IDictionary<string, bool> ToDictionary()
        {
            IDictionary<string, bool> toReturn = new Dictionary<string, bool>();

            foreach (PropertyInfo propertyInfo in GetType().GetProperties())
            {
                if (string.IsNullOrEmpty(propertyInfo.Name))
                {
                    continue;
                }


                object value = propertyInfo.GetValue(this);
                // A property hidden with new in a derived type can appear twice under one name.
                // The ContainsKey check keeps the first value seen instead of letting Add throw.
                if (value is bool featureValue && !toReturn.ContainsKey(propertyInfo.Name))
                {
                    toReturn.Add(propertyInfo.Name, featureValue);
                }
            }


            return toReturn;
        }
    }
}
