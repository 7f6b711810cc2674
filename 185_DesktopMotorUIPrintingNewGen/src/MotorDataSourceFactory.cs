/*
 * Picks and builds the print data source for one axis according to the kind of motor on it. Every
 * dependency the data sources need is injected once and exposed as a get-only property.
 * GetMotorDataSource looks up the axis and derives five motor-kind flags from it. It then tests
 * those flags in a fixed order: alien, linear, drive system, adapter gearbox, direct gearbox, and
 * finally falls back to a non-geared source. Each branch passes along the shared helpers, the
 * details service for that motor kind, and the motor print data fetched for the axis id. An
 * exception thrown while building a source is logged and yields null.
 */
using System;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Motor.UI.PrintingNewGen
{
    /// <summary>
    /// Holds no mutable state: every dependency is assigned once in the constructor, so one
    /// instance can serve any number of GetMotorDataSource calls.
    /// </summary>
    public class MotorDataSourceFactory : IMotorDataSourceFactory
    {
        #region private fields

        /// <summary>
        /// The datasheet dependency is kept private rather than exposed as a property, and it is
        /// handed to every data source except the alien one.
        /// </summary>
        private readonly IDownloadableDatasheet _downloadableDatasheet;

        #endregion

        #region ctor

        /// <summary>
        /// Arguments are stored without null checks, so a missing dependency only shows up when
        /// GetMotorDataSource or a data source uses it.
        /// </summary>
        public MotorDataSourceFactory(IProject project,
            IFormatHelper formatHelper,
            IMotorCurveCreator curveCreator,
            IUnitConverter unitConverter,
            IDownloadableDatasheet downloadableDatasheet,
            ISizerLogging sizerLogging,
            IMotorDataForMotorPrintFactory motorDataForMotorPrintFactory,
            ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider,
            IConverterDataSourceFactory converterDataSourceFactory,
            IDriveSystemBrakingResistorFactory driveSystemBrakingResistorFactory,
            IConfigurationResultsProviderFactory configurationResultsProviderFactory,
            ILoadDataProviderForLinearMotorsFactory loadDataProviderForLinearMotorsFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderForRotaryMotorsFactory,
            ISS_GetImageId getImageService,
            IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails,
            IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> getLinearMotorDetails,
            IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails,
            IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getAdapterGearedMotorDetails,
            IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getDriveSystemDetails,
            IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> getAlienMotorDetails,
            IDBAdapterForMotors dbAdapterForMotors,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        {
            Project = project;
            GetImageService = getImageService;
            FormatHelper = formatHelper;
            CurveCreator = curveCreator;
            UnitConverter = unitConverter;
            GetMotorDetails = getMotorDetails;
            GetLinearMotorDetails = getLinearMotorDetails;
            GetGearedMotorDetails = getGearedMotorDetails;
            GetAdapterGearedMotorDetails = getAdapterGearedMotorDetails;
            GetDriveSystemDetails = getDriveSystemDetails;
            GetAlienMotorDetails = getAlienMotorDetails;
            DbAdapterForMotors = dbAdapterForMotors;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
             
            SizerLogging = sizerLogging;
            MotorDataForMotorPrintFactory = motorDataForMotorPrintFactory;
            SystemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
            ConverterDataSourceFactory = converterDataSourceFactory;
            DriveSystemBrakingResistorFactory = driveSystemBrakingResistorFactory;
            ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
            LoadDataProviderForLinearMotorsFactory = loadDataProviderForLinearMotorsFactory;
            LoadDataProviderForRotaryMotorsFactory = loadDataProviderForRotaryMotorsFactory;
            _downloadableDatasheet = downloadableDatasheet;
     
        }

        #endregion

        #region IMotorDataSourceFactory

        /// <summary>
        /// These get-only properties carry the injected services that the branches of
        /// GetMotorDataSource forward to the data source they build.
        /// </summary>
        public IProject Project { get; }
        public ISS_GetImageId GetImageService { get; }
        public IFormatHelper FormatHelper { get; }
        public IMotorCurveCreator CurveCreator { get; }
        public IUnitConverter UnitConverter { get; }
        public IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> GetMotorDetails { get; }
        public IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> GetLinearMotorDetails { get; }
        public IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> GetGearedMotorDetails { get; }
        public IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> GetAdapterGearedMotorDetails { get; }
        public IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> GetDriveSystemDetails { get; }
        public IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> GetAlienMotorDetails { get; }
        public IDBAdapterForMotors DbAdapterForMotors { get; }
        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }
   
        public ISizerLogging SizerLogging { get; }
        public IMotorDataForMotorPrintFactory MotorDataForMotorPrintFactory { get; }
        public ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; }
        public IConverterDataSourceFactory ConverterDataSourceFactory { get; }
        public IDriveSystemBrakingResistorFactory DriveSystemBrakingResistorFactory { get; }
        public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }
        public ILoadDataProviderForLinearMotorsFactory LoadDataProviderForLinearMotorsFactory { get; }
        public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderForRotaryMotorsFactory { get; }

        /// <summary>
        /// Returns a data source for the axis with the given id, or null if building the chosen
        /// data source throws.
        /// </summary>
        public IMotorDataSource GetMotorDataSource(string parentAxisId)
        {
            // This lookup and the flag reads below sit outside the try block, so a failure in them
            // propagates to the caller instead of being logged.
            var axis = Project.GetAxis(parentAxisId);

            var isAlienMotor = axis.IsAxisWithAlienMotor();
            var isLinearMotor = axis.IsAxis4LinearMotor();
            var isDriveSystem = axis.IsAxis4DriveSystem();
            // The adapter and direct-gearbox flags both come from the gearbox settings of the axis
            // portfolio, read afresh for each flag.
            var isAdapterGearboxMotor = axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsAdapterGearBoxMotor;
            // A direct-gearbox motor counts as geared only when the axis is not a drive system.
            var isGearedMotor = axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsDirectGearBoxMotor &&
                                !axis.IsAxis4DriveSystem();

            try
            {
                // The order of the checks decides the result when several flags are true. For
                // example, an axis that is both linear and a drive system gets a
                // LinearMotorDataSource, because the linear check comes first.
                if(isAlienMotor)
                    return new AlienMotorDataSource(axis, 
                        FormatHelper, 
                        UnitConverter,
                        MotorDataForMotorPrintFactory.GetMotorData(axis.Id), 
                        GetAlienMotorDetails,
                        AuxiliaryInterfacesFactory);
                // Only the linear branch uses the linear load-data provider factory; every rotary
                // branch below uses the rotary one.
                if (isLinearMotor)
                    return new LinearMotorDataSource(axis, GetImageService, FormatHelper, CurveCreator, UnitConverter, _downloadableDatasheet, 
                        GetLinearMotorDetails, DbAdapterForMotors, 
                        MotorDataForMotorPrintFactory.GetMotorData(axis.Id), 
                        ConfigurationResultsProviderFactory,
                        LoadDataProviderForLinearMotorsFactory,
                        AuxiliaryInterfacesFactory);
                // The drive-system branch is the only one that receives the braking resistor
                // factory.
                if (isDriveSystem)
                    return new DriveSystemDataSource(axis, GetImageService, FormatHelper, CurveCreator, UnitConverter, _downloadableDatasheet,
                        GetDriveSystemDetails, DbAdapterForMotors, 
                        MotorDataForMotorPrintFactory.GetMotorData(axis.Id), 
                        DriveSystemBrakingResistorFactory,
                        ConfigurationResultsProviderFactory,
                        LoadDataProviderForRotaryMotorsFactory,
                        AuxiliaryInterfacesFactory);
                // The adapter check comes before the direct-gearbox check, so an axis with both
                // motor-type flags set gets an AdapterGearedMotorDataSource.
                if (isAdapterGearboxMotor)
                    return new AdapterGearedMotorDataSource(axis, GetImageService, FormatHelper, CurveCreator, UnitConverter, _downloadableDatasheet,
                        GetAdapterGearedMotorDetails, DbAdapterForMotors, 
                        MotorDataForMotorPrintFactory.GetMotorData(axis.Id),
                        ConfigurationResultsProviderFactory,
                        LoadDataProviderForRotaryMotorsFactory,
                        AuxiliaryInterfacesFactory);
                // Only the geared branch receives the systemic-data-at-gearbox provider.
                if (isGearedMotor)
                    return new GearedMotorDataSource(axis, GetImageService, FormatHelper, CurveCreator, UnitConverter, _downloadableDatasheet,
                        GetGearedMotorDetails, DbAdapterForMotors, 
                        MotorDataForMotorPrintFactory.GetMotorData(axis.Id),
                        ConfigurationResultsProviderFactory,
                        LoadDataProviderForRotaryMotorsFactory,
                        SystemicDataAtGearboxProvider,
                        AuxiliaryInterfacesFactory);

                //else non-geared
                return new NonGearedMotorDataSource(axis, GetImageService, FormatHelper, CurveCreator, UnitConverter, _downloadableDatasheet,
                    GetMotorDetails, DbAdapterForMotors, 
                    MotorDataForMotorPrintFactory.GetMotorData(axis.Id), 
                    ConfigurationResultsProviderFactory,
                    LoadDataProviderForRotaryMotorsFactory,
                    AuxiliaryInterfacesFactory);
            }
            catch (Exception ex)
            {
                // This catch also covers exceptions from the data source constructors themselves.
                // NonGearedMotorDataSource, for instance, calls its details service synchronously
                // while it is being constructed.
                this.SizerLogging.GetLogger(nameof(MotorDataSourceFactory)).Error(ex, "Error occurred in MotorDataSourceHelperFactory.Create.");
                // Callers must handle a null result, because any failure while building a source
                // ends here.
                return null;
            }
        }

        #endregion
    }
}
