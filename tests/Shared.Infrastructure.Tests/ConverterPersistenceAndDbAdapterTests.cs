/*
 * Tests converter persistence and two database adapters. The first test builds a property store
 * from runtime proxies and checks how ConverterPersistence sets, deletes and reads required
 * maxima. A proxied device sits inside a proxied one-device graph, which goes to a test property
 * persistence held by a PersistenceAccessor. The second test creates a temporary SQLite file and
 * seeds one series, one power module, one control unit and one combination. It disposes the
 * seeding context and then queries the motor and portfolio adapters, which share the same
 * connection pool, expecting empty answers.
 */
using System.Reflection;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Converter.Infrastructure.Persistence;
using Shared.Database.Infrastructure.Adapters.Motor;
using Shared.Database.Infrastructure.Adapters.PortfolioSelection;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.Infrastructure.Tests;

public class ConverterPersistenceAndDbAdapterTests
{
    /// <summary>A device of the project graph whose properties are kept in a dictionary.</summary>
    public class DeviceProperties : DispatchProxy
    {
        /// <summary>
        /// Every property call routed to the proxy lands here; the first test asserts this is empty
        /// after both deletes, so any key left behind by a set or a delete fails it.
        /// </summary>
        public Dictionary<string, string> Properties { get; } = new();

        /// <summary>
        /// Dispatches on method name only. SetProperty stores args[1] under key args[0],
        /// RemoveProperty drops key args[0], and GetProperty returns the stored string, or null
        /// when the key is absent. Every other interface method gets null back.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (method.Name == "SetProperty") Properties[(string)args[0]] = (string)args[1];
            if (method.Name == "RemoveProperty") Properties.Remove((string)args[0]);
            return method.Name == "GetProperty" ? Properties.GetValueOrDefault((string)args[0]) : null;
        }
    }

    /// <summary>A project graph that holds one device.</summary>
    public class OneDeviceGraph : DispatchProxy
    {
        public IDevice Device { get; set; }

        /// <summary>
        /// GetDevice always answers with the single Device whatever its arguments are; every other
        /// graph method returns null.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args) => method.Name == "GetDevice" ? Device : null;
    }

    [Fact]
    public void DeletedRequiredMaxima_OfAConverter_ReadAsNull()
    {
        // DispatchProxy.Create returns the proxy typed as the interface; the casts through object
        // below reach the proxy class behind it so its Device and Properties can be set and
        // inspected.
        IDevice device = DispatchProxy.Create<IDevice, DeviceProperties>();
        IGraph graph = DispatchProxy.Create<IGraph, OneDeviceGraph>();
        ((OneDeviceGraph)(object)graph).Device = device;
        var accessor = new PersistenceAccessor();
        // The test persistence is placed on the accessor before ConverterPersistence is built on
        // that accessor, so the persistence calls reach the proxied graph and its device.
        accessor.Set(new TstPropertyPersistence(graph));
        var persistence = new ConverterPersistence(accessor);
        var converter = new SizerConverter("conv-1");

        // Both maxima are written before they are deleted, so the deletes act on entries that
        // exist rather than on absent keys.
        persistence.SetRequiredMaxCurrent(converter, new SZDouble(12.5, 3));
        persistence.SetRequiredMaxPower(converter, new SZDouble(4000, 3));
        persistence.DeleteRequiredMaxCurrent(converter);
        persistence.DeleteRequiredMaxPower(converter);

        // After deletion both getters are expected to return null, not a zero value.
        Assert.Null(persistence.GetRequiredMaxCurrent(converter));
        Assert.Null(persistence.GetRequiredMaxPower(converter));
        Assert.Empty(((DeviceProperties)(object)device).Properties);
    }

    [Fact]
    public void ProductDatabase_WithoutAMatchingMotorOrModule()
    {
        // A fresh GUID in the file name gives each run its own database file, so repeated or
        // parallel runs never share data.
        var path = Path.Combine(Path.GetTempPath(), $"sizer-{Guid.NewGuid():N}.db");
        try
        {
            // The pool is shared by the seeding context and the provider. It is disposed when the
            // try block ends, which is before the finally block clears the pools and deletes the
            // file.
            using var pool = new SqliteConnectionPool();
            using (var context = new SizerContext(path, false, null, null, pool))
            {
                // EnsureCreated builds the schema on the empty file. The inner using disposes the
                // context after SaveChanges, so the seeded rows are written before the adapters
                // query the file.
                context.Database.EnsureCreated();
                // One converter series whose only power module needs at least 500 V.
                context.FreqConvSeries.Add(new FreqConvSeriesDb { Id = 1, Description = "S120", DescriptionShort = "S120", ProductOrder = 1 });
                context.PowerModules.Add(new FreqConvPowerModuleDb
                {
                    Id = 1, Description = "Smart Line Module", LineVoltageMin = 500, LineVoltageMax = 690, PowerMin = 5, PowerMax = 55
                });
                context.ControlUnits.Add(new FreqConvControlUnitDb { Id = 1, Description = "CU320-2" });
                context.FreqConvCombinations.Add(new FreqConvCombinationDb { Id = 1, SeriesId = 1, PowerModuleId = 1, ControlUnitId = 1 });
                context.SaveChanges();
            }

            var provider = new SizerContextProvider(path, pool);
            // An order number that no motor table holds has neither a technology nor a series.
            var motors = new MotorDbAdapter(provider, null);
            var unknownMotor = new MotorBaseTypeId(new ProductId("1FK7999-9ZZ99"));
            Assert.Null(motors.GetMotorTechnologyByMotorBaseTypeId(unknownMotor));
            Assert.Null(motors.GetMotorSeriesIdByMotorBaseTypeId(unknownMotor));
            // At 400 V no module of the series fits, so the series is not offered.
            var portfolio = new PortfolioSelectionDbAdapter(provider, null);
            // Both overloads, with and without the module text filter, are expected to return
            // nothing because 400 V lies below the only module's 500 V minimum.
            Assert.Empty(portfolio.GetFreqConvSeriesInformations(new List<int> { 1 }, "Line Module", 400));
            Assert.Empty(portfolio.GetFreqConvSeriesInformations(new List<int> { 1 }, 400));
        }
        finally
        {
            // Microsoft.Data.Sqlite keeps pooled connections open, and an open connection holds
            // the file; clearing every pool first lets File.Delete remove it.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(path);
        }
    }
}
