/*
 * Runs the DMS 1 and DMS 2 cable product migrators on an axis whose cable returns the same basic
 * cable article for both connections. The system database fake maps the old order number to a
 * Simple successor, and the cable database fake returns a signal cable for that successor. The
 * tests check the migrated and missing lists, and that exactly one Update call reaches the cable.
 * That call must use the method for the connection the migrator handles and carry the successor's
 * order number as a basic cable.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Cable.UI.Backend.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.UI.Backend.Tests;

public class DmsCableProductMigrationTests
{
    /// <summary>
    /// The database fakes answer only for these hyphen-free forms, while the article and the
    /// expected results use hyphenated ones. So the tests pass only if the migrator converts
    /// between the two forms.
    /// </summary>
    private const string OldOrderNumber = "6FX50022CA310AF0";
    private const string SuccessorOrderNumber = "6FX80022CA310AF0";

    // An axis whose cable has one basic cable on the DMS connection; every Update call on the cable is recorded.
    private static IAxis AxisWithDmsCable(List<(string Method, CableArticleInformation Article)> updates)
    {
        // The old article is a 5 m BasicCable; the successor cable built in Databases has the same
        // length.
        var oldArticle = new CableArticleInformation(ArticleAtConnectionType.BasicCable, "6FX5002-2CA31-0AF0", "Siemens", false, false,
            new SZDouble(5), "Signal cable", string.Empty, string.Empty, "Signal cable: 5 m");
        var cable = Fake<ICable>.Of((m, args) =>
        {
            // Any member whose name starts with "Update" is recorded with its first argument cast
            // to CableArticleInformation.
            if (m.StartsWith("Update"))
            {
                updates.Add((m, (CableArticleInformation)args[0]));
                return null;
            }
            // Both DMS getters return the same article, so either migrator finds an old cable on
            // its own connection.
            return m is "GetDms1ConnectionBasicCableArticle" or "GetDms2ConnectionBasicCableArticle" ? oldArticle : null;
        });
        return Fake<IAxis>.Of((m, _) => m == "GetCable" ? cable : null);
    }

    private static (IDBAdapterForSysConstr, IDBAdapterForCables, ISizerGlobalization) Databases()
    {
        // GetSuccessorProduct answers only for OldOrderNumber; any other order number gets null.
        var dbSystem = Fake<IDBAdapterForSysConstr>.Of((m, args) => m == "GetSuccessorProduct" && (string)args[0] == OldOrderNumber
            ? new SuccessorProductInfo(SuccessorOrderNumber, string.Empty, string.Empty, ProductMigrationStrategy.Simple, "Replaced by its successor")
            : null);
        // The successor is looked up by its hyphen-free order number; every other order number
        // gets null from the cable fake.
        var successorCable = new BaseSignalCable(new CableGeneralData("Signal cable", true, "Siemens", false, "4x2x0.38", new SZDouble(5), null, null, null,
            false, false, PreAssemblingType.PAT_PREASSEMBLED, "M17", "RJ45"), SignalCableType.SCT_UNKNOWN, SuccessorOrderNumber, null);
        var dbCables = Fake<IDBAdapterForCables>.Of((m, args) => m == "GetBaseSignalCableFromOrderNumber" && (string)args[0] == SuccessorOrderNumber
            ? successorCable
            : null);
        // Invariant culture and identity translation keep the formatted texts independent of the
        // machine's settings.
        var globalization = Fake<ISizerGlobalization>.Of((m, args) => m switch
        {
            "GetCurrentCulture" => CultureInfo.InvariantCulture,
            "GetTranslatedText" => args[0],
            _ => null
        });
        return (dbSystem, dbCables, globalization);
    }

    [Fact]
    public void Stored_migration_of_the_first_dms_replaces_its_basic_cable_with_the_successor()
    {
        var updates = new List<(string Method, CableArticleInformation Article)>();
        var (dbSystem, dbCables, globalization) = Databases();

        // The third element of the result is discarded; only the migrated and missing lists are
        // checked.
        var (migrated, missing, _) = new Dms1CableProductMigrator(AxisWithDmsCable(updates), dbSystem, dbCables, globalization).MigrateProducts(true);

        Assert.Equal("6FX8002-2CA31-0AF0", migrated.Single().NewOrderNumber);
        Assert.Empty(missing);
        // Assert.Single fails if the migrator updates nothing, or updates more than once, for
        // example on both DMS connections.
        var update = Assert.Single(updates);
        Assert.Equal("UpdateDms1ConnectionBasicCableArticle", update.Method);
        Assert.Equal("6FX8002-2CA31-0AF0", update.Article.OrderNumber);
        Assert.Equal(ArticleAtConnectionType.BasicCable, update.Article.ArticleAtConnectionType);
    }

    [Fact]
    public void Stored_migration_of_the_second_dms_replaces_its_basic_cable_with_the_successor()
    {
        var updates = new List<(string Method, CableArticleInformation Article)>();
        var (dbSystem, dbCables, globalization) = Databases();

        // The result is ignored here; the test checks only which cable update method the DMS 2
        // migrator calls.
        new Dms2CableProductMigrator(AxisWithDmsCable(updates), dbSystem, dbCables, globalization).MigrateProducts(true);

        var update = Assert.Single(updates);
        Assert.Equal("UpdateDms2ConnectionBasicCableArticle", update.Method);
        Assert.Equal("6FX8002-2CA31-0AF0", update.Article.OrderNumber);
    }
}
