using System;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.Arrangement;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.DCLink.Tests;

/// <summary>
/// How a DC link's validity reaches its arrangement: 150's multi-axis arrangement strategy hands the DC link's
/// validation result to the arrangement search, which lays out only a valid DC link.
/// </summary>
public class DcLinkValidityTests
{
    [Fact]
    public void The_multi_axis_arrangement_gets_a_valid_DC_link_as_valid_and_an_invalid_one_as_invalid()
    {
        Assert.True(MultiAxisInput(ValidationResult.Ok).IsDcLinkValid);
        Assert.False(MultiAxisInput(ValidationResult.Error).IsDcLinkValid);
    }

    private static GetDcLinkArrangementInput MultiAxisInput(ValidationResult dcLinkResult)
    {
        var dcLink = Fake<IDCLink>.Of((name, _) => name switch
        {
            "get_Id" => "dc-link-1",
            "GetValidationResult" => dcLinkResult,
            _ => null
        });
        var project = Fake<IProject>.Of((name, _) => name == "GetDCLinkById" ? dcLink : null);
        var collector = Fake<IArrangementInputCollector>.Of((name, _) => name == "GetItemInputs" ? Array.Empty<ArrangementItemInput>() : null);

        return new GetMultiAxisArrangementControllerStrategy(null, project, "dc-link-1", collector).GetInputData();
    }
}
