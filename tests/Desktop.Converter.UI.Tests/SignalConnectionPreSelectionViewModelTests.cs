/*
 * Drives the signal pre-selection view model with a controller fake for a direct measurement
 * system and checks each value it shows. It then changes the selected encoder type and refreshes,
 * to see the safety checks switch on. The encoderType local is captured by the fake, so a new
 * value reaches the view model only through RefreshContent.
 */
using System.Collections.Generic;
using System.Linq;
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
/// The cable screens' signal pre-selection (109) shows what its controller offers for a direct measuring system: one
/// wiring picture per connection variant (SMC40 on its second slot), the selected variant, the free-slot text, and the
/// safety checks, which an absolute encoder with incremental tracks disables.
/// </summary>
public class SignalConnectionPreSelectionViewModelTests
{
    [Fact]
    public void Pre_selection_shows_the_controllers_variants_and_enables_safety_by_encoder_type()
    {
        // Starts with the absolute encoder that has incremental tracks, the type that disables
        // single-encoder safety.
        var encoderType = EncoderType.SSI_with_HTL_TTL;
        // The second-slot queries and GetUsableAsSingleSafetyEncoder all return true, and one
        // second slot is free.
        var controller = Fake<ISignalConnectionSelectionPreSelectionController>.Of((m, _) => m switch
        {
            "GetCableConnectionType" => CableConnectionType.DirectMeasurementSystem1,
            "GetAvailableConnectionVariants" => new List<SignalConnectionVariantInfo>
            {
                new(SignalConnectionType.SIG_SMC30_SUBD, null, null, [], false, "SMC30", null),
                new(SignalConnectionType.SIG_SMC40, null, null, [], false, "SMC40", null),
            },
            "GetSelectedSignalConnectionType" => SignalConnectionType.SIG_SMC40,
            "GetUseSecondSmxSlot" or "GetUseSecondSmxSlotMayBeChanged" or "GetUsableAsSingleSafetyEncoder" => true,
            "GetNumberSecondSmxSlotsAvailable" => 1,
            "GetAvailableEncoderTypes" => new[] { EncoderType.TTL, EncoderType.SSI_with_HTL_TTL },
            "GetSelectedEncoderType" => encoderType,
            "GetAvailableConnectorTypes" => new ConnectorType[0],
            _ => null
        });
        // Only ID_UseSecondSmxSlot gets a template, "{0} free slot"; every other text id returns
        // null.
        var globalization = Fake<ISizerGlobalization>.Of((m, args) => m == "GetTranslatedText" && (string)args[0] == "ID_UseSecondSmxSlot" ? "{0} free slot" : null);

        var viewModel = new SignalConnectionSelectionPreSelectionViewModel(controller, globalization);
        viewModel.RefreshContent();

        var pictures = viewModel.AvailableEncoderEvaluationViewModels;
        // One picture view model per variant, in the controller's order: SMC30 first, then SMC40
        // shown on its second slot.
        Assert.Equal(["EncoderEvaluationViaSmcViewModel", "EncoderEvaluationViaSmc40Slot2ViewModel"], pictures.Select(p => p.GetType().Name));
        Assert.Equal("ID_SignalConnectionTypeSmcViaSubD", pictures[0].TypeName);
        // SMC40 is selected, and it is the second variant, so the index is 1.
        Assert.Equal(1, viewModel.SelectedEncoderEvaluationIndex);
        Assert.True(viewModel.EnableEncoderEvaluationComboBox);
        Assert.True(viewModel.UseSecondSmxSlotVisible);
        // The template's placeholder takes the free slot count of 1.
        Assert.Equal("1 free slot", viewModel.UseSecondSmxSlotText);
        Assert.Equal([EncoderType.TTL, EncoderType.SSI_with_HTL_TTL], viewModel.EncoderTypeList.Select(e => e.Key));
        // SSI_with_HTL_TTL is second in the encoder list, so the index is 1.
        Assert.Equal(1, viewModel.SelectedEncoderTypeIndex);
        Assert.True(viewModel.SingleEncoderSafetyCheckVisible);
        // The safety check is visible but disabled and unticked for this encoder type, even though
        // the controller answers true for single safety.
        Assert.False(viewModel.SingleEncoderSafetyCheckEnabled);
        Assert.False(viewModel.UsableAsSingleEncoderSafety);

        // With TTL the block is gone: after the refresh the check is enabled, shows the
        // controller's true, and dual encoder safety is usable too.
        encoderType = EncoderType.TTL;
        viewModel.RefreshContent();

        Assert.True(viewModel.SingleEncoderSafetyCheckEnabled);
        Assert.True(viewModel.UsableAsSingleEncoderSafety);
        Assert.True(viewModel.UsableForDualEncoderSafety);
    }
}
