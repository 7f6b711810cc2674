/*
 * Builds motor exporters one axis at a time. The factory is constructed once with the project
 * adapter, five application services, several provider factories and the unit globalization, and
 * it keeps all of them in read-only fields. Each Create call passes those same instances into a
 * new MotorExporter, together with the requested axis id and a newly created MotorExportFormatter.
 * Exporters for different axes therefore share every injected dependency, while each one has its
 * own formatter object. The factory does no other work: it looks up no data and keeps no record of
 * the exporters it has created.
 */
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.ProjectExport
{
    public class MotorExporterFactory : IMotorExporterFactory
    {
        /// <summary>
        /// Every exporter this factory creates receives this same project adapter instance, so they
        /// all work against one shared project.
        /// </summary>
        private readonly IProject projectAdapter;
        private readonly IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails;
        private readonly IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails;
        private readonly IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getAdapterGearedMotorDetails;
        private readonly IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getDriveSystemDetails;
        private readonly IAxisDataForMotorFactory axisDataForMotorFactory;
        private readonly IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory;
        private readonly IDriveSystemBrakingResistorFactory driveSystemBrakingResistorFactory;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection;
        private readonly IConfigurationResultsProviderFactory configResultsProviderFactory;
        private readonly ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory;
        private readonly IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory;
        private readonly IUnitGlobalization unitGlobalization;

        /// <summary>
        /// Stores each dependency exactly as passed, with no null checks, so a null argument is
        /// handed on unchanged to every exporter built by Create.
        /// </summary>
        public MotorExporterFactory(IProject projectAdapter, IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails, IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails, IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getAdapterGearedMotorDetails, IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getDriveSystemDetails, IAxisDataForMotorFactory axisDataForMotorFactory, IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory, IDriveSystemBrakingResistorFactory driveSystemBrakingResistorFactory, IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection, IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory, IUnitGlobalization unitGlobalization)
        {
            this.projectAdapter = projectAdapter;
            this.getMotorDetails = getMotorDetails;
            this.getGearedMotorDetails = getGearedMotorDetails;
            this.getAdapterGearedMotorDetails = getAdapterGearedMotorDetails;
            this.getDriveSystemDetails = getDriveSystemDetails;
            this.axisDataForMotorFactory = axisDataForMotorFactory;
            this.converterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
            this.driveSystemBrakingResistorFactory = driveSystemBrakingResistorFactory;
            this.getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            this.configResultsProviderFactory = configResultsProviderFactory;
            this.loadDataProviderFactory = loadDataProviderFactory;
            this.auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            this.unitGlobalization = unitGlobalization;
        }

        /// <summary>
        /// The axis id is neither checked nor cached, so two calls with the same id return two
        /// separate exporters that share every injected dependency.
        /// </summary>
        public IMotorExporter Create(string axisId)
        {
            // The arguments follow MotorExporter's parameter order, not the order of this
            // factory's fields. The default-factors service comes right after the drive-system
            // details service and before the axis data factory, so any change to MotorExporter's
            // parameters must keep this call in step. The formatter is created here rather than
            // injected, which gives each exporter its own instance; the formatter has no fields,
            // so no state is carried between exporters.
            return new MotorExporter(this.projectAdapter, axisId, new MotorExportFormatter(), this.getMotorDetails, this.getGearedMotorDetails, this.getAdapterGearedMotorDetails, this.getDriveSystemDetails, this.getDefaultFactorsForSimpleSelection, this.axisDataForMotorFactory, this.converterDataProviderForDriveSystemFactory, this.driveSystemBrakingResistorFactory, this.configResultsProviderFactory, this.loadDataProviderFactory, this.auxiliaryInterfacesFactory, this.unitGlobalization);
        }
    }
}
