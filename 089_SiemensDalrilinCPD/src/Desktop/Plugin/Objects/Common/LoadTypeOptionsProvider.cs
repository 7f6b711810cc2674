/*
 * Builds the load type choices for an electrical standard by appending candidates in a fixed
 * order, some only when a feature flag is on. GetOptions picks the candidates per standard.
 * AddOptionIfFeatureEnabled turns a flag into a condition, and AddOption creates the view model
 * with its tech preview mark.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Product.Objects.Common.ViewModels;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Common
{
    public class LoadTypeOptionsProvider
    {
        private readonly ICpdFeatureService m_FeatureService;
        private readonly IDisclaimerService m_DisclaimerService;
        /// <summary>
        /// featureService is called without a null check whenever IEC or UL options are built,
        /// since both branches contain a flagged option. disclaimerService may be null.
        /// </summary>
        public LoadTypeOptionsProvider(ICpdFeatureService featureService, IDisclaimerService disclaimerService)
        {
            this.m_FeatureService = featureService;
            this.m_DisclaimerService = disclaimerService;
        }

        /// <summary>
        /// Returns the options for the "load type" depending on the standard.
        /// </summary>
        /// <param name="standard"></param>
        /// <returns>The list of options.</returns>
        public IReadOnlyList<LoadTypeOptionViewModel> GetOptions(Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard standard)
        {
            // A new list per call; any standard other than IEC or UL gets it back empty.
            var options = new List<LoadTypeOptionViewModel>();

            if (standard == Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard.IEC)
            {
                AddOption(options, "MotorDirectlySwitched", CpdElectricalLoadType.MotorDirectlySwitched);
                // Flags are read on each call. Example: with only the power supply flag enabled,
                // IEC yields MotorDirectlySwitched, MotorSoftStarted, UserDefinedLoad,
                // Cpd_PowerSupply.
                AddOptionIfFeatureEnabled<EnableSizerIntegrationFeatureFlag>(options, "MotorSinamicsControlled", CpdElectricalLoadType.MotorSinamicsControlled);
                AddOption(options, "MotorSoftStarted", CpdElectricalLoadType.MotorSoftStarted);
                AddOption(options, "UserDefinedLoad", CpdElectricalLoadType.UserDefinedLoad);
                AddOptionIfFeatureEnabled<EnablePowerSupplyFeatureFlag>(options, "Cpd_PowerSupply", CpdElectricalLoadType.PowerSupply);
                AddOptionIfFeatureEnabled<PowerSocketFeatureFlag>(options, "PowerSocket", CpdElectricalLoadType.PowerSocket);
            }
            else if (standard == Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard.UL)
            {
                AddOption(options, "MotorDirectlySwitched", CpdElectricalLoadType.MotorDirectlySwitched);
                // Soft starting has its own UL flag, whereas the IEC branch always offers it.
                AddOptionIfFeatureEnabled<SoftStarterUlFeatureFlag>(options, "MotorSoftStarted", CpdElectricalLoadType.MotorSoftStarted);
                AddOption(options, "UserDefinedLoad", CpdElectricalLoadType.UserDefinedLoad);
            }

            return options;
        }

        private void AddOption(
            List<LoadTypeOptionViewModel> options,
            string name,
            CpdElectricalLoadType value,
            bool condition = true)
        {
            if (condition)
            {
                // Without a disclaimer service, no option is marked as tech preview.
                bool isTechPreview = m_DisclaimerService?.IsLoadTypeTechPreview(value) ?? false;
                options.Add(new LoadTypeOptionViewModel(value, name, isTechPreview));
            }
        }

        private void AddOptionIfFeatureEnabled<TFeatureFlag>(
            List<LoadTypeOptionViewModel> options,
            string name,
            CpdElectricalLoadType value) where TFeatureFlag : ICpdFeatureFlag, new() => AddOption(options, name, value, m_FeatureService.IsEnabled<TFeatureFlag>());
    }
}
