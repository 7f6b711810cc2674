/*
 * Builds single-line-diagram view models for a load group and answers two questions about it: what
 * its cable cross-section label should read, and whether its protection device properties should
 * be shown. Calculation results come from the CPD data provider, and status messages come from the
 * status calculation service. The two Add methods append their view models to the caller's
 * collection. The cable is added before its warning. The same positive-cross-section rule decides
 * both the label text and whether the cable warning appears.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Common;

internal static class LoadgroupSldHelper
{
    /// <summary>
    /// Always adds a cable view model and returns it, so callers can place further items relative
    /// to it. A warning icon is added after the cable only when a calculation result exists but has
    /// no usable cross-section. With a null protector, the cable is added with no label and no
    /// warning.
    /// </summary>
    public static CableViewModel AddCableAndWarning(ILoadGroupCb loadgroupProtector, double left, double top, ICpdService cpdService, ICollection<SldViewModelBase> componentCollection, bool showProperties = false)
    {
        bool crossSectionAvailable = false;
        string crossSectionInside = null;
        CableDimensioningSavingResult calculationResult = null;

        if (loadgroupProtector != null)
        {
            calculationResult = cpdService.CpdDataProvider.GetCalculationResult(loadgroupProtector);
            // A cross-section counts as available only when it is above zero in square
            // millimetres. For example, a stored result of 0 mm² yields no label and instead
            // triggers the warning below.
            crossSectionAvailable = calculationResult != null && calculationResult.CrossSectionInside.GetDouble(Unit.SquareMilliMeter) > 0;
            var currentCulture = cpdService.TextProvider.GetCurrentCulture();
            crossSectionInside = crossSectionAvailable ? calculationResult.CrossSectionInside.AsDisplayValue(currentCulture) : null;
        }

        var cable = new CableViewModel(left, top, crossSectionInside, showProperties);
        componentCollection.Add(cable);

        // A null calculation result produces no warning. Only a result whose cross-section is zero
        // or negative does, and its inside calculation status chooses the message text and the
        // icon.
        if (loadgroupProtector != null && calculationResult != null && !crossSectionAvailable)
        {
            var title = cpdService.TextProvider.GetText("Information");
            var message = SldUtility.GetWarningMessage(cpdService.TextProvider, calculationResult.InsideCalculationStatus);
            var iconType = SldUtility.GetIconType(calculationResult.InsideCalculationStatus);
            // The icon sits to the right of the cable, offset by LengthIndicatorWidth times
            // Constants.Const_OneAndHalf. It is centred vertically on the cable: cable top plus
            // half the cable height, minus half the icon height.
            var warning = new WarningViewModel(cpdService.PopupService, message, title, false, iconType)
            {
                Left = cable.Left + SldConstants.LengthIndicatorWidth * Constants.Const_OneAndHalf,
                Top = cable.Top + SldConstants.CableHeight / 2 - SldConstants.CableWarningIconHeight / 2
            };

            componentCollection.Add(warning);
        }

        return cable;
    }

    /// <summary>
    /// Applies the same above-zero rule as AddCableAndWarning but adds nothing to any collection.
    /// It returns null when the service, the data provider or the result is missing, or when the
    /// area is not positive.
    /// </summary>
    public static string GetCableCrossSection(ILoadGroupCb loadgroupProtector, ICpdService cpdService)
    {
        var calculationResult = cpdService?.CpdDataProvider?.GetCalculationResult(loadgroupProtector);
        bool crossSectionAvailable = calculationResult != null && calculationResult.CrossSectionInside.GetDouble(Unit.SquareMilliMeter) > 0;
        var currentCulture = cpdService?.TextProvider.GetCurrentCulture();
        return crossSectionAvailable ? calculationResult.CrossSectionInside.AsDisplayValue(currentCulture) : null;
    }

    /// <summary>
    /// True only when the service is present, the protector has a group, the selected device
    /// properties carry an order number, and that group's calculation status is Ok.
    /// </summary>
    public static bool ShowLoadGroupProtectionDeviceProperties(IStatusCalculationService statusCalculationService, LoadGroupIecModel loadGroupIecModel)
    {
        if (statusCalculationService is null || loadGroupIecModel?.LoadGroupProtector?.Group is null)
        {
            return false;
        }

        return loadGroupIecModel.LoadGroupProtector.SelectedLoadGroupCbDeviceProperties?.OrderNumber is not null && statusCalculationService.GetStatus(loadGroupIecModel.LoadGroupProtector.Group) == CalculationResultType.Ok;
    }

    /// <summary>
    /// Joins every Error-type status message of the load group into a single warning placed at the
    /// given top and left. Nothing is added when there are no such messages or the service returns
    /// null. Note that top comes before left in this signature.
    /// </summary>
    public static void AddLoadgroupWarning(IReadOnlyGroup loadgroup, double top, double left, ICpdService cpdService, ICollection<SldViewModelBase> componentCollection, bool showMessage = false)
    {
        ArgumentValidator.AssertNotNull(() => cpdService);
        var statusMessages = cpdService.StatusCalculationService.GetMessagesDirect(loadgroup)?.Where(status => status.ResultType == CalculationResultType.Error).ToArray();

        if (statusMessages is not null && statusMessages.Any())
        {
            var warningMessage = new System.Text.StringBuilder();
            for (var i = 0; i < statusMessages.Length; i++)
            {
                StatusMessage status = statusMessages[i];
                warningMessage.Append(status.Message);
                // When showMessage is false, each message whose calculation id matches the
                // load-group-not-valid id gets a suggestion text on the next line.
                if (!showMessage && Utility.GuidEqualsString(Constants.LoadGroupNotValidStatusGuid, status.CalculationId))
                {
                    warningMessage.AppendLine();
                    warningMessage.Append(cpdService?.TextProvider.GetText("LoadgroupNotValidMissingStartersWarningSuggestion"));
                }

                // Messages are separated by a blank line, with two line breaks added only between
                // messages and never after the last one.
                if (i < statusMessages.Length - 1)
                {
                    warningMessage.AppendLine();
                    warningMessage.AppendLine();
                }
            }

            var message = warningMessage.ToString();
            var title = cpdService.TextProvider.GetText("LoadgroupNotValidWarningTitle");
            var warning = new WarningViewModel(cpdService.PopupService, showMessage, message, title)
            {
                Top = top,
                Left = left
            };

            componentCollection.Add(warning);
        }
    }
}
