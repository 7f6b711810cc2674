/*
 * Checks that LoadDiscretizerFactory builds a MechanicalSystemDiscretizer for an axis whose
 * mechanical system has a transmission but no definition. The fakes chain from project to axis,
 * load adapter, load group and mechanical system, and each one answers only the member the next
 * link needs.
 */
using Desktop.Load.Infrastructure.Factories;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Infrastructure.Tests;

public class LoadDiscretizerFactoryTests
{
    [Fact]
    public void Discretizer_is_built_for_a_mechanical_system_whose_definition_is_not_found()
    {
        var mechanicalSystem = Fake<IReadOnlyMechanicalSystem>.Of((m, args) =>
        {
            // Only TryGetTransmission succeeds; every other member, including any definition
            // lookup, returns null.
            if (m != "TryGetTransmission") return null;
            // The out argument is written through args[0], and returning true reports that a
            // transmission was found.
            args[0] = new Transmission();
            return true;
        });
        var loadGroup = Fake<IReadOnlyLoadGroup>.Of((m, _) => m == "GetMechanicalSystem" ? mechanicalSystem : null);
        var axis = Fake<IReadOnlyAxis>.Of((m, _) => m switch
        {
            "get_Id" => "axis",
            "GetLoadAdapter" => Fake<IReadOnlyLoadAdapter>.Of((n, _) => n == "GetLoadGroup" ? loadGroup : null),
            _ => null,
        });
        var factory = new LoadDiscretizerFactory(Fake<IReadOnlyProject>.Of((m, _) => m == "GetAxis" ? axis : null),
            Fake<IMechanicalSystemCalculatorFactory>.Of(), Fake<IMotionProfileCalculatorFactory>.Of());

        // The second Create argument is null, and the factory must still return a discretizer.
        var discretizer = factory.Create("axis", null);

        Assert.IsType<MechanicalSystemDiscretizer>(discretizer);
    }
}
