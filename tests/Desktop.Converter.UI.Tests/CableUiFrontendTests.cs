/*
 * Checks how the signal pre-selection view model maps combo box indexes to connection variants
 * when the controller lists an UNKNOWN variant first. The check covers both the index it shows and
 * the variant it writes back.
 */
using System.Collections.Generic;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Converter.UI.Tests;

/// <summary>
/// The cable UI frontend (109).
/// </summary>
public class CableUiFrontendTests
{
    [Fact]
    public void PreSelection_WithAnUnknownVariantListedFirst_WritesThePickedVariant()
    {
        var written = new List<SignalConnectionType>();
        // Every SetSelectedSignalConnectionType call is recorded, so the test sees what the view
        // model writes back to the controller.
        var controller = Fake<ISignalConnectionSelectionPreSelectionController>.Of((m, args) =>
        {
            if (m == "SetSelectedSignalConnectionType") written.Add((SignalConnectionType)args[0]);
            return m switch
            {
                "GetCableConnectionType" => CableConnectionType.DirectMeasurementSystem1,
                "GetAvailableConnectionVariants" => new List<SignalConnectionVariantInfo>
                {
                    new(SignalConnectionType.UNKNOWN, null, null, [], false, "?", null),
                    new(SignalConnectionType.SIG_SMC30_SUBD, null, null, [], false, "SMC30", null),
                    new(SignalConnectionType.SIG_SMC40, null, null, [], false, "SMC40", null),
                },
                "GetSelectedSignalConnectionType" => SignalConnectionType.SIG_SMC30_SUBD,
                "GetAvailableEncoderTypes" => new EncoderType[0],
                "GetAvailableConnectorTypes" => new ConnectorType[0],
                _ => null
            };
        });
        var viewModel = new SignalConnectionSelectionPreSelectionViewModel(controller, Fake<ISizerGlobalization>.Of());
        // SMC30 is second in the controller's list, yet the view shows it at index 0. So UNKNOWN
        // is left out of the shown list.
        viewModel.RefreshContent();

        Assert.Equal(0, viewModel.SelectedEncoderEvaluationIndex);
        // Index 1 in the shown list is SMC40, and that is what must be written, not the second
        // entry of the controller's list.
        viewModel.SelectedEncoderEvaluationIndex = 1;

        Assert.Equal(new[] { SignalConnectionType.SIG_SMC40 }, written);
    }
}
