/*
 * Turns a motor-module DimensioningStatus into (titleId, messageId, CalculationResultType) triples
 * for the validation rules, and puts back a motor module recorded on a removed logical connection.
 * Each Check method is an extension that returns empty ids with Info for a null status. For a
 * non-null status it fills its message only when a stored validation flag signals a problem.
 * PulseFrequencyLimitRuleBase takes its title from CheckPulseFrequency. RestoreOriginalMotorModule
 * reads JSON stored on the connection and hands the decoded record to OriginalMotorModuleHelper.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.MotorModule;

namespace Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Newtonsoft.Json;

internal static class CommonMotorModuleRuleHelper
{
    /// <summary>
    /// The title is always "ID_PulseFrequency" for a non-null status. Only an Error applicability
    /// flag adds a message and raises the result to Error, so Warning or Ok leave Info with an
    /// empty message.
    /// </summary>
    internal static (string titleId, string messageId, CalculationResultType calculationResult) CheckPulseFrequency(this DimensioningStatus dimensioningStatus)
    {
        if (dimensioningStatus == null)
        {
            return (string.Empty, string.Empty, CalculationResultType.Info);
        }

        var titleId = "ID_PulseFrequency";
        var messageId = string.Empty;
        var result = CalculationResultType.Info;

        if (dimensioningStatus.PulseFrequency.Ok_Applicability == ValidationResult.Error)
        {
            messageId = "ID_PulseFrequencyLimit_ErrorMessage";
            result = CalculationResultType.Error;
        }

        return (titleId, messageId, result);
    }

    /// <summary>
    /// The branches are checked in order and the first match wins, so a product missing from the
    /// database hides every later check. Example: with altitude Error and converter overload Error
    /// together, the result is the ambient-conditions Error, not the overload Warning.
    /// </summary>
    internal static (string titleId, string messageId, CalculationResultType calculationResult) CheckStatus(this DimensioningStatus dimensioningStatus)
    {
        if (dimensioningStatus == null)
        {
            return (string.Empty, string.Empty, CalculationResultType.Info);
        }

        string titleId = string.Empty;
        string messageId = string.Empty;
        CalculationResultType calculationResult = CalculationResultType.Info;
        // Any value other than Ok counts here, including Warning. This branch leaves the title
        // empty.
        if (dimensioningStatus.Ok_ProductAvailableInDatabase != ValidationResult.Ok)
        {
            messageId = "ID_Product_Not_Available";
            calculationResult = CalculationResultType.Error;
        }
        else if (dimensioningStatus.PortfolioSettings.OkSelectedSolutions == ValidationResult.Error)
        {
            titleId = "ID_ValidationMoMoAgainstPortfolioSettings";
            messageId = "ID_MsgErrorMoMoNotSelectedInPortfolio";
            calculationResult = CalculationResultType.Error;
        }
        else if (dimensioningStatus.Environment.Ok_Altitude == ValidationResult.Error ||
                 dimensioningStatus.Environment.Ok_AmbientTemperature == ValidationResult.Error)
        {
            titleId = "ID_ValidationTitleMomoAgainstAmbientConditions";
            messageId = "ID_ValidationMessageMomoAgainstAmbientConditions";
            calculationResult = CalculationResultType.Error;
        }
        else if (dimensioningStatus.Load.Ok_Converter_Overload_Calculated == ValidationResult.Error)
        {
            titleId = "ID_ValidationMoMoAgainstMotor";
            messageId = "Sizer_ID_Msg_OverloadWarning_MoMo";
            calculationResult = CalculationResultType.Warning;
        }
        else if (dimensioningStatus.Ok_Load == ValidationResult.Error)
        {
            titleId = "ID_ValidationMoMoAgainstMotor";
            messageId = "ID_MsgWarnMoMoOverloaded";
            calculationResult = CalculationResultType.Warning;
        }
        else if (dimensioningStatus.Ok_Load == ValidationResult.Error)
        {
            titleId = "ID_ValidationMoMoAgainstMotor";
            messageId = "ID_MsgUnknownMoMoMotorCurrentCalculationError";
            calculationResult = CalculationResultType.Error;
        }
        else if (dimensioningStatus.Ok_Load == ValidationResult.Error)
        {
            titleId = "ID_ValidationMoMoAgainstMotor";
            messageId = "ID_MsgErrorMoMoMotor";
            calculationResult = CalculationResultType.Error;
        }

        return (titleId, messageId, calculationResult);
    }

    /// <summary>
    /// The title is set even when nothing is wrong. A missing DimensioningStatusVpm makes the
    /// null-conditional yield null, which never equals Error, so the result stays Info.
    /// </summary>
    internal static (string titleId, string messageId, CalculationResultType calculationResult) CheckMaxSpeed(this DimensioningStatus dimensioningStatus)
    {
        if (dimensioningStatus == null)
        {
            return (string.Empty, string.Empty, CalculationResultType.Info);
        }

        var titleId = "ID_Msg_InducedVoltageTooHigh";
        var messageId = string.Empty;
        var result = CalculationResultType.Info;

        if (dimensioningStatus.DimensioningStatusVpm?.Ok_MaxMotorSpeed == ValidationResult.Error)
        {
            messageId = "ID_MsgErrorMotorVPMMaxSpeedExceeded";
            result = CalculationResultType.Error;
        }

        return (titleId, messageId, result);
    }

    /// <summary>
    /// Does nothing when the removed connection carries no stored motor module. Otherwise the
    /// record is restored into the graph through OriginalMotorModuleHelper.
    /// </summary>
    internal static void RestoreOriginalMotorModule(IGraph graph,
                                                    ILogicalConnection removedLogicalConnection,
                                                    INameService nameService)
    {
        OriginalMotorModule GetOriginalMotorModule()
        {
            // The record is kept as a JSON string under the "CombiAssignmentSlotMomo" key of the
            // connection. Malformed JSON makes JsonConvert throw, and the JSON literal null yields
            // null, which the caller treats as nothing to restore.
            var originalMotorModuleJson = SerializationHelperCommons.RestoreString(removedLogicalConnection, "CombiAssignmentSlotMomo");
            if (!string.IsNullOrEmpty(originalMotorModuleJson))
            {
                return JsonConvert.DeserializeObject<OriginalMotorModule>(originalMotorModuleJson);
            }

            return null;
        }

        var originalMotorModule = GetOriginalMotorModule();

        if (originalMotorModule is null)
        {
            return;
        }

        // The connection's target is taken as the motor-module node that the record is restored
        // onto.
        string MoMoNodeId = removedLogicalConnection.Target.Id;
        OriginalMotorModuleHelper.RestoreMotorModule(graph, nameService, originalMotorModule, MoMoNodeId);
    }
}
