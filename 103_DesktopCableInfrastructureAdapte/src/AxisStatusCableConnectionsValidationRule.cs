/*
 * Builds the status result for an axis group's cable connections from stored validation data.
 * CreateTstCalculationResult reads the stored validation state. Only when that state is Done does
 * it read the stored per-connection results and pass them to
 * GetDetailedMsgAndSumResult4AllConnTypes. That method gathers a state and message for each
 * connection, one for the overall signal checks and one for missing cables, and combines the
 * states through SumStateCalculator. The combined state selects the main message id and result
 * type, and the collected text becomes the detailed text, with a heading line added for Error or
 * Inconclusive. All user-facing text is translated through the injected globalization service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;


namespace Desktop.Cable.Infrastructure.Adapter.Rules
{
    /// <summary>
    /// Applies to axis groups, both by group type id and by extensible group type.
    /// </summary>
    public sealed class AxisStatusCableConnectionsValidationRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override System.Guid[] DeviceorGroupTypeGuid => new[] { AxisGroupType.AxisGroupTypeId };
        public override ExtensibleGroupType ExtGroupType => AxisGroupType.GetInstance();

        /// <summary>
        /// Parsed from a constant string on each access, so every read yields the same id.
        /// </summary>
        public override System.Guid RuleId => System.Guid.Parse("6c3b21b8-66f1-11e7-9598-0800200c9a66");

        /// <summary>
        /// Names the same key that GetValidationState reads; the results key CableConnections_VR
        /// read later is not listed here.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new List<string> { "CableConnections_VS" };
        /// <summary>
        /// Maps a connection type to the text id of its display name, used as the heading of that
        /// connection's messages; a type missing from this map gets an empty heading.
        /// </summary>
        private readonly IReadOnlyDictionary<CableConnectionType, string> _connTypes2TextId = new Dictionary<CableConnectionType, string>()
        {
            { CableConnectionType.Power, "ID_CableConnectionType_Power" },
            { CableConnectionType.DriveCLiQ, "ID_CableConnectionType_DQ" },
            { CableConnectionType.Signal, "ID_CableConnectionType_Signal"},
            { CableConnectionType.Brake, "ID_CableConnectionType_Brake"},
            { CableConnectionType.Temperature,  "ID_CableConnectionType_Temp"},
            { CableConnectionType.DirectMeasurementSystem1, "ID_CableConnectionType_Dms1"},
            { CableConnectionType.DirectMeasurementSystem2, "ID_CableConnectionType_Dms2"},
        };

        private readonly ISizerGlobalization _globalization;

        public AxisStatusCableConnectionsValidationRule(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }
        /// <summary>
        /// A missing value means the cable validation has not run for this object, so Uninitialized
        /// is reported.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // The stored int is cast directly to ValidationState, so its number must match a
            // member of that enum.
            if (storage.TryGetValue(businessObjectId, "CableConnections_VS", out int value))
                return (ValidationState)value;
            return ValidationState.Uninitialized;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId,
            ValidationState validationState)
        {
            var resultType = CalculationResultType.None;
            var detailedResultText = string.Empty;
            var mainMsgId = string.Empty;

            // With no storage, the result has result type None, an empty main message id and empty
            // text.
            if (storage == null)
                return new TstCalculationResult(mainMsgId, detailedResultText, resultType);

            // Any state other than Done, including Uninitialized, yields only the information
            // text; stored results are not read.
            if (validationState != ValidationState.Done)
            {
                detailedResultText = "ID_MsgErrorValidationCables";
                resultType = CalculationResultType.Info;
            }
            else
            {
                // The return value is ignored; if the value is absent, result stays null and the
                // summary below treats it as Ok.
                storage.TryGetValue(businessObjectId, "CableConnections_VR", out ConnValidationResult4AllConn result);

                var (sumState, detailedResult) = GetDetailedMsgAndSumResult4AllConnTypes(result);
                // The combined validation state is mapped to a result type by the inherited
                // helper, which decides which branch below applies.
                resultType = GetTstCalculationResultTypeForValidationResult(sumState);

                // Only Error, Warning and Inconclusive get a main message id and detailed text;
                // any other result type leaves both empty.
                if (resultType is CalculationResultType.Error or CalculationResultType.Warning or CalculationResultType.Inconclusive)
                {
                    if (resultType == CalculationResultType.Error)
                    {
                        mainMsgId = "ID_ValidationCablesNotOk";
                        // The heading is inserted at index 0 so it comes before the per-connection
                        // lines that were already collected.
                        detailedResult.Insert(0, _globalization.GetTranslatedText("ID_MsgCablesNotSuitable", true));
                    }
                    else if (resultType == CalculationResultType.Warning)
                    {
                        // Warning adds no heading, so the detailed text starts directly with the
                        // collected lines.
                        mainMsgId = "ID_ValidationCableIncomplete";

                    }
                    else
                    {
                        mainMsgId = "ID_ValidationCableInconclusive";
                        detailedResult.Insert(0, _globalization.GetTranslatedText("ID_MsgCableValidationUnknown", true));
                    }


                    // The text is taken after the heading insert, so the heading is part of it.
                    detailedResultText = detailedResult.ToString();
                }
                
            }

            return new TstCalculationResult(mainMsgId, detailedResultText, resultType);
        }

        /// <summary>
        /// Text is appended in a fixed order: each connection in the order of ValidationResults,
        /// then the overall signal text, then missing-cable lines. All collected states are then
        /// combined into one. Example: two connections with Ok and Error, an overall state, and one
        /// missing cable pass Ok, Error, the overall state and Warning to the calculator.
        /// </summary>
        internal (ValidationResult validationResult, StringBuilder detailedMsg) GetDetailedMsgAndSumResult4AllConnTypes(ConnValidationResult4AllConn result4AllConn)
        {
            var resultBuilder = new StringBuilder();
            // No stored results count as Ok with no message, so an unvalidated axis raises
            // no warning here.
            if (result4AllConn == null)
            {
                return (ValidationResult.Ok, resultBuilder);
            }

            
            // Capacity covers the per-connection entries; the overall and missing-cable entries
            // added later can grow the list.
            var allResults = new List<ValidationResult>(result4AllConn.ValidationResults.Count);

            
            foreach (ConnValidationResult4OneConn resultOneConn in result4AllConn.ValidationResults)
            {
                var (subResult, subMsg) = GetDetailedMsg4OneConnType(resultOneConn);
                allResults.Add(subResult);
                resultBuilder.Append(subMsg);
            }


            (ValidationResult overallSignalResult, string overallSignalMsg) =
                GetDetailedMsg4OverallSignalConnections(result4AllConn);
            // The overall signal state is always added. With no Signal or direct measurement
            // connection, its partial sums come from empty arrays.
            allResults.Add(overallSignalResult);
            resultBuilder.Append(overallSignalMsg);

            // Missing cables count as Warning, so alone they can lower the sum state but
            // never to Error.
            if (result4AllConn.MissingCableTypes.Count > 0)
            {
                var missingMsg = GetDetailedMsg4AllMissingCables(result4AllConn.MissingCableTypes);
                allResults.Add(ValidationResult.Warning);
                resultBuilder.Append(missingMsg);
            }

            return (SumStateCalculator.GetSumState(allResults), resultBuilder);
        }

        /// <summary>
        /// Only Power, Signal, Brake and Temperature have missing-cable texts; other types are skipped
        /// without a line.
        /// </summary>
        private string GetDetailedMsg4AllMissingCables(List<CableConnectionType> missingCableTypes)
        {
            // Each missing cable with a text starts on a new line and ends with "; ". Example:
            // Power and Brake missing give two such lines.
            var msgBuilder = new StringBuilder();
            foreach (var missingType in missingCableTypes)
            {
                var connText = missingType switch
                {
                    CableConnectionType.Power => "ID_CableError_Missing_PowerCable",
                    CableConnectionType.Signal => "ID_CableError_Missing_SignalCable",
                    CableConnectionType.Brake => "ID_CableError_Missing_BrakeCable",
                    CableConnectionType.Temperature => "ID_CableError_Missing_TemperatureCable",
                    _ => ""
                };

                if (!string.IsNullOrEmpty(connText))
                {
                    msgBuilder.AppendLine();
                    var msg = _globalization.GetTranslatedText(connText, true);
                    msgBuilder.Append($"{msg}; ");
                }
            }

            return msgBuilder.ToString();
        }

        /// <summary>
        /// Only Signal and the two direct measurement system connections feed the encoder and
        /// DriveCLiQ checks. The cabinet option state and the safety encoder state are read from
        /// the all-connections record. These seven states are combined into one result.
        /// </summary>
        internal (ValidationResult validationResult, string detailedMsg) GetDetailedMsg4OverallSignalConnections(ConnValidationResult4AllConn result4AllConn)
        {
            var relevantList = result4AllConn.ValidationResults.Where(x => 
                x.Type == CableConnectionType.Signal 
                || x.Type == CableConnectionType.DirectMeasurementSystem1
                || x.Type == CableConnectionType.DirectMeasurementSystem2).ToList();

            // Each of these five sums combines one flag of OverallSignalCheckResult across the
            // relevant connections.
            var maxEncoderSum = SumStateCalculator.GetSumState(relevantList.Select(x => x.ConnValidationResult.OverallSignalCheckResult.OkMaxEncoderCount).ToArray());

            var maxEncoderSumPerAxis = SumStateCalculator.GetSumState(relevantList.Select(x => x.ConnValidationResult.OverallSignalCheckResult.OkMaxEncoderCountPerAxis).ToArray());
            
            var maxDqSum = SumStateCalculator.GetSumState(relevantList.Select(x => x.ConnValidationResult.OverallSignalCheckResult.OkMaxEncoderCountOnDqPort).ToArray());

            var dqSupported = SumStateCalculator.GetSumState(relevantList.Select(x => x.ConnValidationResult.OverallSignalCheckResult.OkDqSupported).ToArray());
            
            var multiUsgInterface = SumStateCalculator.GetSumState(relevantList.Select(x => x.ConnValidationResult.OverallSignalCheckResult.OkAnalogSignalInterfaceUsageOfCu).ToArray());
            
            var multipleUsageDmsSafety = result4AllConn.OkSelectedCabinetOptionSmcCount;

            var dmsSafetyEncoderCheckResults = result4AllConn.DmsSafetyEncoderValidationResults.SumState;

            // Stays 0 when no relevant connection exists, because Max on an empty sequence would
            // throw.
            var maxNumOfDqPorts = 0;
            if (relevantList.Any())
                maxNumOfDqPorts = relevantList.Select(x => x.ConnValidationResult.OverallSignalCheckResult.NumberDqPortsSupported).Max();

            var sumState = SumStateCalculator.GetSumState(new[]
            {
                maxEncoderSum,
                maxEncoderSumPerAxis,
                maxDqSum,
                dqSupported,
                multiUsgInterface,
                multipleUsageDmsSafety,
                dmsSafetyEncoderCheckResults
            });
            
            var msgBuilder = new StringBuilder();
            // Detailed reasons are only listed for Error; for Warning only the cabinet
            // option warning is shown, whichever check caused it.
            if (sumState == ValidationResult.Error)
            {
                // One line break opens the block; the messages then follow on the same line,
                // separated by a space or by "; ".
                msgBuilder.AppendLine();
                
                AppendStatusMessage(maxEncoderSum,
                    "ID_CableError_MaxEncoderCount",
                    string.Empty,
                    msgBuilder);
                
                AppendStatusMessage(maxEncoderSumPerAxis,
                    "ID_CableError_MaxEncoderCountPerAxis",
                    string.Empty,
                    msgBuilder);

                if (maxDqSum == ValidationResult.Error)
                {
                    // The DriveCLiQ message is a format string filled with the largest supported
                    // port count. Example: connections supporting 2 and 4 ports give 4.
                    var msg = string.Format(_globalization.GetTranslatedText("ID_CableError_MaxDqCount", true),maxNumOfDqPorts);
                    msgBuilder.Append($"{msg}; ");
                }

                AppendStatusMessage(dqSupported,
                    "ID_CableError_DqNotSupported",
                    string.Empty,
                    msgBuilder);

                AppendStatusMessage(multiUsgInterface,
                    "ID_CableError_MultipleUsageOfInterface",
                    string.Empty, 
                    msgBuilder);
                
                AppendStatusMessage(multipleUsageDmsSafety,
                    "Sizer_ID_ErrorCabinetOptionSmc",
                    string.Empty,
                    msgBuilder);


                // Safety encoder details are appended last, after the cabinet option text.
                GetDetailedMsgForDmsSafetyEncoder(result4AllConn.DmsSafetyEncoderValidationResults, msgBuilder);
            }
            else if (sumState == ValidationResult.Warning)
            {
                msgBuilder.AppendLine();

                AppendWarningStatusMessage(
                    "Sizer_ID_WarningCabinetOptionSmc",
                    msgBuilder);
            }

            return (sumState, msgBuilder.ToString());
        }



        /// <summary>
        /// The connection's state comes from GetSumStateWithoutOverallResults. Its overall signal
        /// flags are reported once for all connections by GetDetailedMsg4OverallSignalConnections
        /// instead.
        /// </summary>
        internal (ValidationResult validationResult, string detailedMsg) GetDetailedMsg4OneConnType(
            ConnValidationResult4OneConn resultOneConn)
        {
            var sumState = SumStateCalculator.GetSumState(resultOneConn.ConnValidationResult.GetSumStateWithoutOverallResults());
            var msgBuilder = new StringBuilder();
            // Only Error and Unknown produce text; any other state returns an empty message but
            // still passes its state to the caller.
            if (sumState is ValidationResult.Error or ValidationResult.Unknown)
            {
                msgBuilder.AppendLine();

                var connType = string.Empty;
                if (_connTypes2TextId.TryGetValue(resultOneConn.Type, out var connTextId))
                {
                    connType = _globalization.GetTranslatedText(connTextId, true);
                }

                // The heading is written on its own line, and the check messages follow on the
                // next line.
                msgBuilder.AppendLine($"{connType}: ");

                AppendStatusMessage(resultOneConn.ConnValidationResult.OkConnectionValidAndSupported,
                    "ID_CableError_Connection",
                    "ID_Cable_ConnectionCheck_Unknown", 
                    msgBuilder);
                AppendStatusMessage(resultOneConn.ConnValidationResult.OkSignalInterface, 
                    "ID_CableError_EncoderInterfaceNotSupported",
                    "ID_Cable_EncoderInterfaceCheck_Unknown",
                    msgBuilder);

                // Reuses the encoder-interface unknown text, so both checks show the same text
                // when their state is Unknown.
                AppendStatusMessage(resultOneConn.ConnValidationResult.OkDriveCliqEncoderAllowed,
                    "ID_CableError_DriveCliqEncoderAllowed",
                    "ID_Cable_EncoderInterfaceCheck_Unknown",
                    msgBuilder);
                AppendStatusMessage(resultOneConn.ConnValidationResult.OkCableSuitableForConnection,
                    "ID_CableError_Suitability",
                    "ID_Cable_SuitabilityCheck_Unknown",
                    msgBuilder);
                AppendStatusMessage(resultOneConn.ConnValidationResult.OkProductInDb, "ID_CableError_NotInDb",
                    "ID_Cable_InDbCheck_Unknown", 
                    msgBuilder);

                AppendStatusMessage(resultOneConn.ConnValidationResult.OkLengthCheck, "ID_CableError_Length",
                    "ID_Cable_LengthCheck_Unknown",
                    msgBuilder);
                AppendStatusMessage(resultOneConn.ConnValidationResult.OkCurrentCheck, "ID_CableError_Current",
                    "ID_Cable_CurrentCheck_Unknown",
                    msgBuilder);
            }

            return (sumState, msgBuilder.ToString());
        }

        /// <summary>
        /// Appends one error text for each failing single- or dual-encoder safety check. It is
        /// called only from the Error branch of GetDetailedMsg4OverallSignalConnections.
        /// </summary>
        internal void GetDetailedMsgForDmsSafetyEncoder(DmsSafetyEncoderValidationResults dmsSafetyEncoderResults, StringBuilder msgBuilder)
        {
            AppendStatusMessage(dmsSafetyEncoderResults.OkSingleEncoderSafetyAnyEncoders,
                "Sizer_ID_CableError_SingleEncoderSafetyAnyEncoders",
                string.Empty, 
                msgBuilder);
            AppendStatusMessage(dmsSafetyEncoderResults.OkSingleEncoderSafetySafeDmsRequired,
                "Sizer_ID_CableError_SingleEncoderSafetySafeDmsRequired",
                string.Empty, 
                msgBuilder);
            AppendStatusMessage(dmsSafetyEncoderResults.OkDualEncoderSafetyEnoughEncoders,
                "Sizer_ID_CableError_DualEncoderSafetyEnoughEncoders",
                string.Empty, 
                msgBuilder);
            AppendStatusMessage(dmsSafetyEncoderResults.OkDualEncoderSafetyOneSafeDmsRequired,
                "Sizer_ID_CableError_DualEncoderSafetyOneSafeDmsRequired",
                string.Empty, 
                msgBuilder);
            AppendStatusMessage(dmsSafetyEncoderResults.OkDualEncoderSafetyTwoSafeDmsRequired,
                "Sizer_ID_CableError_DualEncoderSafetyTwoSafeDmsRequired",
                string.Empty,
                msgBuilder);
        }
        /// <summary>
        /// Ok and Warning append nothing; each appended text ends in a space so
        /// consecutive messages stay apart.
        /// </summary>
        private void AppendStatusMessage(ValidationResult validationResult, string msgIdForError, string msgIdForUnknown, StringBuilder msgBuilder)
        {
            if (validationResult == ValidationResult.Error)
            {
                var msg = _globalization.GetTranslatedText(msgIdForError, true);
                msgBuilder.Append($"{msg} ");
            }
            else if (validationResult == ValidationResult.Unknown)
            {
                var msg = _globalization.GetTranslatedText(msgIdForUnknown, true);
                msgBuilder.Append($"{msg} ");
            }
        }
        /// <summary>
        /// Unlike AppendStatusMessage, this appends without checking a state and ends the text with
        /// "; ".
        /// </summary>
        private void AppendWarningStatusMessage(string msgIdForWarning, StringBuilder msgBuilder)
        {
            var msg = _globalization.GetTranslatedText(msgIdForWarning, true);
            msgBuilder.Append($"{msg}; ");
        }

    }
}
