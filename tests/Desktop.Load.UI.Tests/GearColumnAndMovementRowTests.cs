using System;
using System.Globalization;
using System.Linq;
using Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels;
using Desktop.Load.UI.Frontend.MotionProfile.ViewModels;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.Infrastructure.MechanicalSystems.Constants;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Load.UI.Tests;

public class GearColumnAndMovementRowTests
{
    /// <summary>
    /// 172's gear column is built for a transmission element that has no stored entry for one of the gear's
    /// parameters; that row starts empty and is written back under its parameter's name.
    /// </summary>
    [Fact]
    public void GearColumn_IsBuilt_WhenTheElementLacksAParameterEntry()
    {
        ISizerGlobalization globalization = Fake<ISizerGlobalization>.Of((m, args) => m switch
        {
            "GetCurrentCulture" => CultureInfo.InvariantCulture,
            "GetTranslatedText" => (string)args[0] == "ID_Tooltip_Range_Template" ? "{0}: {1} .. {2} {3}" : args[0],
            _ => null
        });
        var definition = new GearDefinitionBuilder().WithIndex(0).WithName("Name1")
            .WithParameters([ParameterDefinitionConstants.GearRatio, ParameterDefinitionConstants.Eta_F]).Build();
        var element = new TransmissionElement
        {
            Index = 0,
            Name = "Name1",
            ParameterEntries = [new TransmissionElementParameterValue { Name = "GearRatio", Value = 3, IsValid = true }]
        };

        var gear = new GearInputModel(definition, element, globalization);

        Assert.Equal([3, null], gear.Parameters.Select(p => p.Value));
        Assert.Equal(ParameterDefinitionConstants.Eta_F.Name, gear.Parameters[1].GetParameterValue().Name);
    }

    /// <summary>
    /// 172's motion profile row loaded from a stored movement without shape flags can be copied.
    /// </summary>
    [Fact]
    public void MovementRow_WithoutShapeFlags_IsCopied()
    {
        var stored = new UiMovement(0, Guid.NewGuid(), null).ConvertTo();
        stored.Trapezoid = null;
        stored.Triangle = null;
        stored.Stepwise = null;
        var row = new UiMovement(stored, false);

        var copy = row.Clone();

        Assert.Null(copy.Trapezoid);
    }
}
