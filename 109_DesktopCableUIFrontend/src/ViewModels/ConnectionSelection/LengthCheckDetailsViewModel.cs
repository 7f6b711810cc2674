/*
 * Builds the length-check part of the connection details from the controller's length-check data.
 * Each RefreshContent call fetches fresh details and replaces ConnectionCheckDetailsViewModel with
 * a new instance, and the property setter raises the change notification that makes the view
 * rebind. The rows are a bold physical length, a status image with a heading, one row per cable
 * part, and a bold effective total followed by the permissible length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.WpfDesignerHelper;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection;

/// <summary>
/// The class has no Initialize; its content exists only after RefreshContent has been called, and
/// ConnectionCheckDetailsViewModel is null until then.
/// </summary>
public sealed class LengthCheckDetailsViewModel : BindableBase, IDialogUpdateViewModel
{
    private ConnectionCheckDetailsViewModel _connectionCheckDetailsViewModel;

    public LengthCheckDetailsViewModel(IConnectionDetailsLengthCheckController connectionDetailsLengthCheckController, ISizerGlobalization globalization)
    {
        Precondition.IsNotNull(connectionDetailsLengthCheckController, nameof(connectionDetailsLengthCheckController));
        Precondition.IsNotNull(globalization, nameof(globalization));

        ConnectionDetailsLengthCheckController = connectionDetailsLengthCheckController;
        Globalization = globalization;
    }

    private IConnectionDetailsLengthCheckController ConnectionDetailsLengthCheckController { get; }

    private ISizerGlobalization Globalization { get; }

    private void UpdateViewModel()
    {
        // The details are fetched again on every update rather than cached, so each refresh
        // reflects the controller's current state.
        var lengthCheckDetails = ConnectionDetailsLengthCheckController.GetConnectionLengthCheckDetails();

        var totalLengthInfo = lengthCheckDetails.EffectiveCableLength;
        var maxLengthInfo = lengthCheckDetails.PermissibleCableLength;

        // The status image is chosen only from the validation result of the check.
        var imageId = ImageProvider.GetDimensioningImageId4Result(lengthCheckDetails.ValidationResult);
        var actualLengthInfo = lengthCheckDetails.PhysicalCableLength;
        // Of all the length values, the physical length and the effective total are bold;
        // cable parts and the permissible length are not.
        var actualLengthValue = NumericOutputValueWithName.CreateInstanceForCableLength(actualLengthInfo.Description, actualLengthInfo.Value, isBold: true);

        // The heading row holds only the text id "ID_LengthCheck" with its flag set to true and
        // carries no value of its own.
        var imageWithNumericOutputAndText = new ImageWithNumericOutputAndText(imageId, new NumericOutputValueWithName("ID_LengthCheck", true));

        var cableLengthValues = new List<NumericOutputValueWithName>();
        // Cable parts keep the controller's order. An empty CableParts collection gives an empty
        // list rather than null.
        foreach (var cablePart in lengthCheckDetails.CableParts)
        {
            cableLengthValues.Add(NumericOutputValueWithName.CreateInstanceForCableLength(cablePart.Description, cablePart.Value, isBold: false));
        }
        // The order is fixed: the effective total comes first and the permissible maximum second.
        // For example, a 12 m effective length against a 15 m limit shows 12 above 15.
        var totalLengthValues = new List<NumericOutputValueWithName>()
        {
            NumericOutputValueWithName.CreateInstanceForCableLength(totalLengthInfo.Description, totalLengthInfo.Value, isBold: true),
            NumericOutputValueWithName.CreateInstanceForCableLength(maxLengthInfo.Description, maxLengthInfo.Value, isBold: false)
        };

        // A new instance is created on every update instead of mutating the old one, so only the
        // single property change of ConnectionCheckDetailsViewModel reaches the view.
        ConnectionCheckDetailsViewModel = new ConnectionCheckDetailsViewModel(false, false, "ID_ErrorOccurred", actualLengthValue, imageWithNumericOutputAndText, cableLengthValues, totalLengthValues);
    }

    public ConnectionCheckDetailsViewModel ConnectionCheckDetailsViewModel
    {
        get => _connectionCheckDetailsViewModel;
        set => SetProperty(ref _connectionCheckDetailsViewModel, value);
    }

    /// <summary>
    /// This is a plain auto-property with no change notification, and it is true only for the
    /// duration of UpdateViewModel.
    /// </summary>
    public bool RefreshContentIsRunning { get; set; }
    public void RefreshContent()
    {
        RefreshContentIsRunning = true;
        UpdateViewModel();
        RefreshContentIsRunning = false;
    }

    #region Design mode support

    /// <summary>
    /// The Obsolete error flag keeps compiled code from calling this constructor. It registers the
    /// designer assembly resolver before building sample content, with a 1.23 length row and empty
    /// part and total lists.
    /// </summary>
    [Obsolete("use only for design mode", true)]
    public LengthCheckDetailsViewModel()
    {
        BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode("ConnectionCheckDetailsViewModel");
        ConnectionCheckDetailsViewModel = new ConnectionCheckDetailsViewModel(true, true, "error text from designer mode", NumericOutputValueWithName.CreateInstanceForCableLength("Row above the status", 1.23, isBold: true), new ImageWithNumericOutputAndText(string.Empty, new NumericOutputValueWithName(string.Empty, false)), new List<NumericOutputValueWithName>(), new List<NumericOutputValueWithName>());
    }

    #endregion
}
