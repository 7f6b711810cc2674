/*
 * Checks the context that the control-unit configuration factory builds for the configuration
 * engine. The database fake answers the control unit data, a CPU record with series 3 for the
 * given order number, and fieldbuses only for that series. The test then checks the series id, the
 * joined fieldbus list, the line module type and the required safety licenses.
 */
using System.Collections.Generic;
using Shared.CE.DomainModel;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Services.Tests;
using Siemens.Sizer.ConfigurationEngineInterface;
using Xunit;

namespace Desktop.CE.Tests;

/// <summary>
/// 212's control-unit configuration factory, as 190's DependencyBuilder registers it: the configuration-engine
/// context of a control unit from the product database, its line module and the engine's safety consequences.
/// </summary>
public class ControlUnitConfigFactoryTests
{
    [Fact]
    public void ConfigContext_CarriesSeriesFieldbusesLineModuleTypeAndSafetyLicenses()
    {
        var cu = new ControlUnitData(7, "6SL0000-0CU00-0AA0", "", 1, "CU", null, null, 0, 6, null, null, null, 0, 0, 0, 0, 0, 0, 0, "CU",
            0, 0, 1, false, 6, 6, 6, 0, 0, ControlUnitType.CU3x0, default);
        var db = Fake<IDBAdapterForControlElectronics>.Of((name, args) => name switch
        {
            "GetControlUnitDataById" => cu,
            "GetCentralProcessingUnitData" => new CentralProcessingUnitData { OrderNumber = (string)args[0], SeriesId = 3 },
            "GetControlUnitCpuDependantData" => (int?)args[0] == 3
                ? new ControlUnitCpuDependantData(7, [], [], [], [], [TechnologyFieldbus.Profinet, TechnologyFieldbus.EtherCat], false, 0)
                : null,
            _ => null
        });
        var factory = new ControlUnitConfigFactory(db, null, null);

        var context = factory.GetConfigContextParameters(7, "6ES7000-0CPU0-0AA0", null,
            new Dictionary<string, object> { [ConfigurationConsequenceList.ExtendedSafetyLicenses] = 2 },
            new LineModulePropertyContainer { TypeOfConstruction = TypeOfConstruction.Chassis }, null).ContextDictionary;

        Assert.Equal(cu.SeriesId, context[ConfigContextList.SeriesID]);
        // The two fieldbuses are joined with "|" in the order the database gave them.
        Assert.Equal("Profinet|EtherCat", context[ConfigContextList.SupportedFieldbusInterfaces]);
        // The chassis line module container leads to line module type 1.
        Assert.Equal(1, context[ConfigContextList.LineModuleType]);
        // The license count of 2 from the consequence dictionary passes through unchanged.
        Assert.Equal(2, context[ConfigContextList.RequiredExtendedSafetyLicenses]);
    }
}
