/*
 * Validates a line module against the axes assigned to it and reports an error naming those axes.
 * The validation state comes from "ValidationState_LM". When that state is Valid and the
 * LineModuleDimensioningStatus under "ValidationDimensioningState_LM" marks the combi assignment
 * as Error, the axis ids stored as JSON under "ValidationAssignedAxisIds_LM" are resolved to names
 * through the project. Those names are then inserted into a translated message. A state other than
 * Valid produces a generic warning instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Rules.LineModule.Combi;

/// <summary>
///     This rule validates, if the assigned axes have the correct CDM configuration
/// </summary>
public sealed class CombiAssignmentRule : ValidationTriggeredRuleBase
{
    private readonly ISizerGlobalization _globalization;
    private readonly IReadOnlyProject _project;

    public CombiAssignmentRule(ISizerGlobalization globalization,
                               IReadOnlyProject project)
    {
        _globalization = globalization;
        _project = project;
    }

    public override string Name => GetType().Name;
    public override Guid[] DeviceorGroupTypeGuid => [LineModuleDeviceType.SizerDeviceTypeId];
    public override ExtensibleGroupType ExtGroupType => null;
    public override Guid RuleId => Guid.Parse("CD138908-DF50-4A35-8486-07D68A843E80");
    /// <summary>
    /// The first entry of this list is also the key that GetValidationState reads.
    /// </summary>
    public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValidationState_LM" };

    /// <inheritdoc />
    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId) =>
        storage.TryGetValue<int>(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out var validationState)
            ? (ValidationState)validationState
            : ValidationState.Undefined;

    /// <inheritdoc />
    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                       string businessObjectId,
                                                                       ValidationState validationState)
    {
        var message = string.Empty;
        var title = "Sizer_ID_ValidationLineModuleAgainstAssignedAxes";
        var resultState = CalculationResultType.None;

        if (ValidationState.Valid != validationState)
        {
            // Not valid - should be never reached! (we are inside the ValidationTriggeredRulesWithErrorLevelIgnore)
            message = "ID_MsgErrorValidationLineModule";
            // The generic message is a text id, and its level is Warning rather than Error.
            resultState = CalculationResultType.Warning;
        }
        else
        {
            // Any combi assignment status other than Error, or no stored status, leaves the
            // message empty and the type None.
            if (storage.TryGetValue<LineModuleDimensioningStatus>(businessObjectId, "ValidationDimensioningState_LM", out var dimState)
                && dimState.DimensioningStatusMisc.CombiAssignmentStatus == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error)
            {
                // Validate against configuration issue: ID_MsgErrorValidationLineModuleAgainstAssignedAxes
                storage.TryGetValue<string>(businessObjectId, "ValidationAssignedAxisIds_LM", out var assignedAxesString);
                // The stored string is a JSON array of axis ids. A literal JSON null deserializes
                // to null and is replaced by an empty list, which gives an empty name list.
                var assignedAxes = JsonConvert.DeserializeObject<List<string>>(assignedAxesString) ?? new List<string>();
                // An id the project cannot resolve gives a null name, which string.Join writes as
                // an empty string. For example, ids for Axis_1 and an unknown axis yield "Axis_1,
                // ".
                var assignedAxesNames = string.Join(", ", assignedAxes.Select(x => _project.GetAxis(x)?.Name));

                var sb = new StringBuilder();
                // The template is translated for the current culture and receives the joined names
                // as its only argument. So, unlike the title, the message is already translated
                // text.
                var msgCombiAssignmentValidation = _globalization.GetTranslatedText("Sizer_ID_MsgErrorValidationLineModuleAgainstAssignedAxes",
                                                                                    _globalization.GetCurrentCulture());
                sb.AppendFormat(msgCombiAssignmentValidation, assignedAxesNames);

                message = sb.ToString();
                resultState = CalculationResultType.Error;
            }
        }

        return new TstCalculationResult(title, message, resultState);
    }
}
