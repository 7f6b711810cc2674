/*
 * Registers the load characteristic section with the print dialog by supplying its template,
 * content key, device type, sort position and text id, and marks it as selected by default.
 * Initialize builds the section's collector from container services, so Resolver and
 * StatusCalculationService must already be set when it runs.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Printing.OverrideProviders;
using Cyravex.Plugin;
using Desktop.Load.PlugIn.Types;
using Desktop.Common.UI.Printing.Helpers;
using Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using RenderHelper = Desktop.Common.Infrastructure.Commons.Printing.Helpers.IFormatHelper;

namespace Desktop.Load.UI.Printing.LoadCharacteristic
{
    public class LoadCharacteristicDevicePropertiesProvider : DevicePropertiesReportProvider
    {
        public override string TemplatePath => BuildTemplatePath("Templates\\LoadCharacteristicDeviceProperties.dll");
        public override string ContentName => "LoadCharacteristicDevicePropertiesData";
        public override Guid TypeId => LoadCharacteristicDeviceType.SizerDeviceTypeId;

        public override bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources)
        {
            // Selected whatever the sources are, including an empty sequence.
            return true;
        }

        public override int Sorting => 122; 
        public override string TextId => "ID_PrintDialog_LoadCharacteristics";

        /// <summary>
        /// Runs after the print provider has handed in the resolver and the status service: the section is
        /// collected by the load characteristic collector with the services of the container.
        /// </summary>
        public override void Initialize()
        {
            // This interface comes through the RenderHelper alias, which is a different namespace
            // from the IFormatHelper resolved below. It is resolved only so that its
            // RenderToByteArray method can be handed to the collector as a delegate.
            var renderHelper = Resolver.Resolve<RenderHelper>();
            // The strategy receives the concrete collector type that it casts back to when it
            // collects data.
            Collector = new LoadCharacteristicDataCollectorStrategy(new LoadCharacteristicDataCollector(
                StatusCalculationService,
                Resolver.Resolve<ISS_CreateLoadCharacteristicCurves>(),
                Resolver.Resolve<IReadOnlyProject>(),
                Resolver.Resolve<IFormatHelper>(),
                renderHelper.RenderToByteArray,
                Resolver.Resolve<ISizerLogging>()));
        }
    }
}
