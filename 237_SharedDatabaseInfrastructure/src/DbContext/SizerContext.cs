/*
 * Exposes a SQLite database through Entity Framework Core as typed sets, one per entity class,
 * grouped by product area. The constructor only stores settings. The first use of the context runs
 * OnConfiguring, which takes a connection from the shared ISqliteConnectionPool and hands it to EF
 * Core with logging and collection-translation options. OnModelCreating builds the model from each
 * entity configuration in this assembly that is not marked IEncryptedConfiguration, then registers
 * database functions. Dispose and DisposeAsync give the connection back to the pool, so every
 * instance must be disposed or its pooled connection is never returned.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Sqlite.Infrastructure.Internal;
using Shared.Database.Infrastructure.DbContext.Configurations;
using Shared.Database.Infrastructure.Entities.Cables;
using Shared.Database.Infrastructure.Entities.CablesNew;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Entities.Help;
using Shared.Database.Infrastructure.Entities.Images;
using Shared.Database.Infrastructure.Entities.LinearMotor;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Database.Infrastructure.Entities.System;
using Siemens.Sizer.Logging.Interfaces;
using System.Data.Common;
using System.Reflection;
using Shared.Database.Infrastructure.Compare;
using Microsoft.Extensions.Logging;
using Shared.Database.Infrastructure.Properties;

namespace Shared.Database.Infrastructure.DbContext
{
    public sealed class SizerContext : Microsoft.EntityFrameworkCore.DbContext
    {
        #region private

        /// <summary>
        /// Location of the database file; it is not opened here but passed to the pool in
        /// OnConfiguring together with _readOnly.
        /// </summary>
        private readonly string _dbPath;
        /// <summary>
        /// Forwarded to the pool, which decides how the connection is opened; nothing in this
        /// context itself checks or blocks writes.
        /// </summary>
        private readonly bool _readOnly;
        /// <summary>
        /// Handed to UseLoggerFactory; SizerContextProvider passes null here when built through its
        /// second or third constructor.
        /// </summary>
        private readonly ILoggerFactory _loggerFactory;
        /// <summary>
        /// Passed to the pool with the connection request; SizerContextProvider leaves it null
        /// unless built through its ISizerLogging constructor.
        /// </summary>
        private readonly ISizerLogger _logger;
        /// <summary>
        /// Both source and sink of the connection: GetConnection is called in OnConfiguring and
        /// ReleaseConnection in Dispose and DisposeAsync.
        /// </summary>
        private readonly ISqliteConnectionPool _sqliteConnectionPool;

        /// <summary>
        /// Stores settings only; no connection is taken until EF Core first configures the context,
        /// which happens on first use or at the latest in Dispose.
        /// </summary>
        public SizerContext(string dbPath, bool readOnly, ILoggerFactory loggerFactory, ISizerLogger logger, ISqliteConnectionPool sqliteConnectionPool)
        {
            _dbPath = dbPath;
            _readOnly = readOnly;
            _loggerFactory = loggerFactory;
            _logger = logger;
            _sqliteConnectionPool = sqliteConnectionPool;

        }

        #endregion

        #region DbSets 
        #region Cables domain

        /// <summary>
        /// Each set starts as null! only to satisfy nullable checks; the DbContext base constructor
        /// assigns a real DbSet to every public set property before any caller can read it.
        /// </summary>
        public DbSet<DriveCliqCableDb> DriveCliqCables { get; set; } = null!;
        public DbSet<DriveCliqAccessoryDb> DriveCliqAccessories { get; set; } = null!;
        public DbSet<DriveCliqBundledCableDb> DriveCliqBundledCables { get; set; } = null!;
        public DbSet<PredefinedDQConnectionDb> PredefinedDQConnections { get; set; } = null!;

        public DbSet<PowerCableBasicDb> PowerCablesBasic { get; set; } = null!;
        public DbSet<PowerCableExtensionDb> PowerCableExtensions { get; set; } = null!;
        public DbSet<SignalCableDb> SignalCables { get; set; } = null!;
        public DbSet<AdapterCableDb> AdapterCables { get; set; } = null!;
        public DbSet<AddArticleDb> AdditionalArticles { get; set; } = null!;

        public DbSet<PowerConnectionsMotorDb> PowerConnectionsMotor { get; set; } = null!;
        public DbSet<PowerConnectionsFreqConvDb> PowerConnectionsFreqConv { get; set; } = null!;
        public DbSet<SignalConnectionsDb> SignalConnections { get; set; } = null!;
        public DbSet<SignalConnectionsDmsDb> SignalConnectionsDms { get; set; } = null!;
        public DbSet<SensorModuleDb> SensorModule { get; set; } = null!;
        public DbSet<PowerConnOrderNumbersOtherMotorsDb> PowerConnOrderNumbers4OtherMotors { get; set; } = null!;
        public DbSet<SignalConnOrderNumbersOtherMotorsDb> SignalConnOrderNumbers4OtherMotors { get; set; } = null!;
        #endregion

        #region PortfolioSelection domain

        public DbSet<GearboxSeriesDb> PortSelGearboxSeries { get; set; } = null!;
        public DbSet<MotorSeriesDb> PortSelMotorSeries { get; set; } = null!;
        public DbSet<FreqConvSeriesDb> FreqConvSeries { get; set; } = null!;
        public DbSet<FreqConvControlUnitDb> ControlUnits { get; set; } = null!;
        public DbSet<FreqConvPowerModuleDb> PowerModules { get; set; } = null!;
        /// <summary>
        /// Same entity class as FreqConvCombinations further down; EF Core keeps one entity type
        /// per class, so both properties query and track the same rows.
        /// </summary>
        public DbSet<Shared.Database.Infrastructure.Entities.PortfolioSelection.FreqConvCombinationDb> PowerModuleControlUnitCombinations { get; set; } = null!;
        public DbSet<CountryPreselectionDb> CountryPreselections { get; set; } = null!;

        #endregion
        public DbSet<FreqConvProductDb> FreqConvProducts { get; set; } = null!;
        public DbSet<FreqConvAuxCurrentConsumptionDb> FreqConvAuxCurrentConsumptions { get; set; } = null!;
        public DbSet<BrakingModuleDb> FreqConvBrakingModules { get; set; } = null!;
        public DbSet<BrakingModuleCombinationDb> FreqConvBrakingModuleCombinations { get; set; } = null!;
        public DbSet<BrakingResistorDb> FreqConvBrakingResistors { get; set; } = null!;
        public DbSet<CapacitorModulesDb> CapacitorModules { get; set; } = null!;
        public DbSet<CapacitorModuleLMCombiDb> CapacitorModuleLMCombi { get; set; } = null!;
        public DbSet<CapacitorModuleMMCombiDb> CapacitorModuleMMCombi { get; set; } = null!;
        public DbSet<Shared.Database.Infrastructure.Entities.PortfolioSelection.FreqConvCombinationDb> FreqConvCombinations { get; set; } = null!;
        public DbSet<PulseFrequencyDb> PulseFrequencies { get; set; } = null!;
        public DbSet<DcLinkDb> DcLinks { get; set; } = null!;
        public DbSet<DcLinkAccessoryDb> DcLinkAccessories { get; set; } = null!;
        public DbSet<DCLinkFusesForMoMoGroupsDb> DCLinkFusesForMoMoGroups { get; set; } = null!;
        public DbSet<PermissibleCableLengthDb> PermissibleCableLength { get; set; } = null!;
        public DbSet<DistinctConverterSeriesInfoDb> DistinctConverterSeriesInfo { get; set; } = null!;
        public DbSet<CombiCombinationsDb> CombiCombinations { get; set; } = null!;
        public DbSet<IgbtDeratingCurvesDb> IgbtDeratingCurves { get; set; } = null!;
        public DbSet<LowOutputFrequencyDeratingDb> LowOutputFrequencyDerating { get; set; } = null!;

        // Motor modules
        public DbSet<MotorModuleDb> MotorModuleProducts { get; set; } = null!;
        public DbSet<MotorModuleLimitationDb> MotorModuleLimitations { get; set; } = null!;
        public DbSet<MotorReactorDb> MotorReactors { get; set; } = null!;
        public DbSet<VoltageProtectionModuleDb> VoltageProtectionModules { get; set; } = null!;

        // Line modules
        public DbSet<LineModuleDb> LineModuleProducts { get; set; } = null!;
        public DbSet<ActiveInterfaceModuleDb> ActiveInterfaceModules { get; set; } = null!;
        public DbSet<VoltageSensingModuleDb> VoltageSensingModuleProducts { get; set; } = null!;
        public DbSet<BasicLineFilterDb> BasicLineFilters { get; set; } = null!;
        public DbSet<LineReactorDb> LineReactors { get; set; } = null!;
        public DbSet<ParallelLineModulesDb> ParallelLineModules { get; set; } = null!;

        //Control units
        public DbSet<CentralProcessingUnitDb> CentralProcessingUnitProducts { get; set; } = null!;
        public DbSet<ControlUnitDb> ControlUnitProducts { get; set; } = null!;
        public DbSet<CuConverterCombinationDb> CuConverterCombinations { get; set; } = null!;
        public DbSet<CuCpuDependantDataDb> CuCpuDependantData { get; set; } = null!;
        public DbSet<CpuCombinationDb> CpuCombinations { get; set; } = null!;
        public DbSet<FreqConvControlUnitDataDb> FreqConvControlUnitDatas { get; set; } = null!;

        public DbSet<TerminalModuleDb> TerminalModuleProducts { get; set; } = null!;
        public DbSet<ControlUnitCombinationDb> ControlUnitCombinations { get; set; } = null!;
        public DbSet<DriveCliqHubDb> DriveCliqHubs { get; set; } = null!;

        //24 V Power Supply 
        public DbSet<PowerSupply24VDb> PowerSupply24VProducts { get; set; } = null!;

        #region Motor domain

        //Series
        public DbSet<DistinctMotorSeriesInfoDb> DistinctMotorSeriesInfo { get; set; } = null!;
        public DbSet<DistinctGearboxSeriesInfoDb> DistinctGearboxSeriesInfo { get; set; } = null!;

        //Motor
        public DbSet<McMotorProductDb> McMotorProducts { get; set; } = null!;
        public DbSet<StdMotorProductDb> StdMotorProducts { get; set; } = null!;

        //OperationalData
        public DbSet<McMotorOperationalDb> McMotorOperationalData { get; set; } = null!;
        public DbSet<StdMotorOperationalDb> StdMotorOperationalData { get; set; } = null!;

        //Combination
        public DbSet<McMotorCombinationDb> McMotorCombinations { get; set; } = null!;
        public DbSet<StdMotorCombinationDb> StdMotorCombinations { get; set; } = null!;

        //MotorCurve
        public DbSet<MotorCurveDb> MotorCurves { get; set; } = null!;
        public DbSet<McMotorCurveCombinationDb> McMotorCurveCombinations { get; set; } = null!;
        public DbSet<StdMotorCurveCombinationDb> StdMotorCurveCombinations { get; set; } = null!;

        //Current Characteristic Map
        public DbSet<CharacteristicMapCurrentDb> CharacteristicMapCurrents { get; set; } = null!;
        
        //Motor Current Consumption
        public DbSet<MotorAuxCurrentConsumptionDb> MotorAuxCurrentConsumptions { get; set; } = null!;


        #endregion

        #region Gearbox

        public DbSet<GearboxDb> Gearboxes { get; set; } = null!;

        #endregion

        #region MechanicalBrake
        public DbSet<MechanicalBrakeDb> MechanicalBrakes { get; set; } = null!;
        public DbSet<MotorBrakeCombinationDb> MotorBrakeCombinations { get; set; } = null!;
        #endregion

        #region GearboxAdapter
        public DbSet<GearboxAdapterDb> GearboxAdapters { get; set; } = null!;
        public DbSet<MotorGearboxAdapterCombinationDb> MotorGearboxAdapterCombinations { get; set; } = null!;
        public DbSet<GearboxAdapterCombinationDb> GearboxAdapterCombinations { get; set; } = null!;
        #endregion

        #region MotorGearboxCombinationData

        public DbSet<MotorGearboxCombinationDataDb> MotorGearboxCombinationData { get; set; } = null!;
     
        #endregion

        #region DriveCliq
        //DriveCliq
        public DbSet<DriveCliqEndpointDb> DriveCliqEndpoints { get; set; } = null!;
        public DbSet<DriveCliqMappingDb> DriveCliqMapping { get; set; } = null!;

        #endregion

        #region MotorEncoders
        public DbSet<MotorEncoderDb> MotorEncoder { get; set; } = null!;

        #endregion

        #region DriveSystemComponents
        public DbSet<DriveSystemComponentsDb> DriveSystemComponents { get; set; } = null!;
        #endregion

        #region MotorCoolingMethods
        public DbSet<MotorCoolingMethodsDb> MotorCoolingMethods { get; set; } = null!;
        #endregion


        #region PolesSpedds
        public DbSet<MotorPolesSpeedsDb> MotorPolesSpeed { get; set; } = null!;

        #endregion

        #region Motor Voltages & Connections

        public DbSet<MotorVoltagesConnectionsDb> MotorVoltageConnections { get; set; } = null!;

        #endregion

        #region Motor Energy Efficiency CLasses

        public DbSet<MotorEnergyEfficiencyDb> MotorEnergyEfficiency { get; set; } = null!;

        #endregion

        #region Gear Lubrications

        public DbSet<GearLubricationsDb> GearLubrications { get; set; } = null!;

        #endregion

        #region Linear Motor domain

        //LinearMotorLine
        public DbSet<LinearMotorPrimarySectionDb> LinearMotorPrimarySections { get; set; } = null!;

        //LinearMotorPrimaryOperational
        public DbSet<LinearMotorPrimaryOperationalDb> LinearMotorPrimaryOperationalData { get; set; } = null!;

        //LinearMotorWaterCooling
        public DbSet<LinearMotorWaterCoolingDb> LinearMotorWaterCooling { get; set; } = null!;

        //SecondaryMotorSection
        public DbSet<LinearMotorSecondarySectionDb> LinearMotorSecondarySections { get; set; } = null!;

        //LinearMotorCurve
        public DbSet<LinearMotorCurveDb> LinearMotorCurves { get; set; } = null!;
        public DbSet<LinearMotorCurveCombinationDb> LinearMotorCurveCombinations { get; set; } = null!;

        #endregion

        #region Images
        public DbSet<TopologyImageDb> TopologyImages { get; set; } = null!;
        public DbSet<ProductImageDb> ProductImages { get; set; } = null!;

        #endregion

        #region Help
        public DbSet<ConfigurationEngineHelpDb> ConfigurationEngineHelp { get; set; } = null!;
        public DbSet<ConfigurableLinkDb> ConfigurableLinks { get; set; } = null!;

        #endregion

        #region ConfCombination
        public DbSet<MotorFreqConvCombinationDb> MotorFreqConvCombinations { get; set; } = null!;
        public DbSet<MotorGearboxCombinationDb> MotorGearboxCombination { get; set; } = null!;
        public DbSet<MotorFreqConvConfCombinationDb> MotorFreqConvConfCombination { get; set; } = null!;
        public DbSet<ConfigEngineSeriesIdCombinationDb> ConfigEngineSeriesIdCombination { get; set; } = null!;
        #endregion

        public DbSet<OrderNumberPatternDb> OrderNumberPatterns { get; set; } = null!;
        public DbSet<SuccessorProductsDb> SuccessorProducts { get; set; } = null!;

        #endregion DbSets
        #region SQLite.EF

        /// <summary>
        /// EF Core calls this once per instance, when options are first needed, so each context
        /// takes one connection from the pool for its whole lifetime.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // An empty string goes in the slot where SizerDtbeContext passes its _ingredient
            // value.
            var sqliteConnection = _sqliteConnectionPool.GetConnection(_dbPath, _readOnly, string.Empty, _logger);
            // Sensitive data logging puts query parameter values into the output of
            // _loggerFactory; because a connection object is supplied rather than a connection
            // string, EF Core does not own it and leaves its lifetime to the pool.
            optionsBuilder
                .EnableSensitiveDataLogging()
                .UseLoggerFactory(_loggerFactory)
                .UseSqlite(sqliteConnection, o =>
                {
                    // The lambda receives a SqliteDbContextOptionsBuilder, which derives from this
                    // relational builder type; if the cast gave null, the option would be skipped
                    // and the default translation would stay.
                    var options = o as RelationalDbContextOptionsBuilder<SqliteDbContextOptionsBuilder, SqliteOptionsExtension>;
                    // Inlines collection parameters as SQL constants: a filter ids.Contains(x.Id)
                    // with ids = [1, 2, 3] becomes IN (1, 2, 3) instead of one JSON parameter, so
                    // each distinct list yields different SQL text.
                    options?.TranslateParameterizedCollectionsToConstants();
                });
        }

        /// <summary>
        /// EF Core builds and caches the model once per context type, not per instance, so changes
        /// here reach every later SizerContext.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            //Configure the entities. We exclude from this cofiguration context configs which are Ecrypted configs. 
            //They will be applied to SizerDtbeContextBase
            modelBuilder.ApplyConfigurationsFromAssembly(Assembly.GetExecutingAssembly(),
                t => !t.GetInterfaces().Contains(typeof(IEncryptedConfiguration)));
            
            // Called after the entity configurations, as in SizerDtbeContextBase, so both models
            // carry the same function mappings.
            SizerDbFunctions.RegisterModelDbFunctions(modelBuilder);
        }

        /// <summary>
        /// The context never disposes a connection it was given, so this release is the only path
        /// that returns the connection to the pool.
        /// </summary>
        public override void Dispose()
        {
            // Must be read before base.Dispose, because Database throws ObjectDisposedException on
            // a disposed context; on an instance never queried this call still runs OnConfiguring
            // and so takes a connection, which is released below.
            DbConnection conn = Database.GetDbConnection();
            base.Dispose();
            // The as cast yields null for any connection that is not a SqliteConnection, and that
            // null is what the pool then receives.
            _sqliteConnectionPool.ReleaseConnection(conn as Microsoft.Data.Sqlite.SqliteConnection);
        }

        /// <summary>
        /// Asynchronous counterpart of Dispose; the connection is read before base.DisposeAsync and
        /// then handed back to the pool in the same way.
        /// </summary>
        public override async System.Threading.Tasks.ValueTask DisposeAsync()
        {
            // Read first for the same reason as in Dispose: the connection can't be reached once
            // the base has been disposed.
            DbConnection conn = Database.GetDbConnection();
            await base.DisposeAsync();
            // Runs only after the awaited base disposal has completed, so the context is done with
            // the connection before the pool gets it back.
            _sqliteConnectionPool.ReleaseConnection(conn as Microsoft.Data.Sqlite.SqliteConnection);
        }

        #endregion
    }
}
