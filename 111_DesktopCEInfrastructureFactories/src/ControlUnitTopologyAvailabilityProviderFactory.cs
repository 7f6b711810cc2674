/*
 * Builds a topology availability provider for one control unit from its validation failures,
 * turned into display text. Errors come from four collectors, each yielding zero or more entries:
 * the parent control electronics group, terminal modules, cross-control-unit checks and assignment
 * checks. Each error carries a text id and optional arguments, and GetMessage translates and
 * formats it. Messages keep the collectors' order, and within each collector the order of its
 * checks. Unknown or parentless control units produce null instead of a provider.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.Infrastructure.Factories;

public sealed class ControlUnitTopologyAvailabilityProviderFactory : ICuTopologyAvailabilityProviderFactory
{
    private readonly IReadOnlyProject _project;
    private readonly ISizerGlobalization _globalization;

    public ControlUnitTopologyAvailabilityProviderFactory(IReadOnlyProject project, ISizerGlobalization globalization)
    {
        _project = project;
        _globalization = globalization;
    }

    /// <summary>
    /// A control unit with a null or empty ParentId yields null, because
    /// GetControlElectronicsErrors looks up the group by that id.
    /// </summary>
    public ITopologyAvailabilityProviderForDQ Create(string deviceId)
    {
        IReadonlyControlUnitAdapter cuAdapter = _project.ControlElectronics.GetControlUnit(deviceId);
        if (cuAdapter is null || string.IsNullOrEmpty(cuAdapter.ParentId))
            return null;

        var errors = new List<Error>();
        errors.AddRange(GetControlElectronicsErrors(cuAdapter));
        errors.AddRange(GetTerminalModuleErrors(cuAdapter));
        errors.AddRange(GetCrossControlUnitErrors(cuAdapter));
        errors.AddRange(GetAssignmentErrors(cuAdapter));

        // The provider receives one translated message per error, in collection order; an
        // error-free control unit gets an empty array.
        return new TopologyAvailabilityProviderForDQ(errors.ToArray().Select(GetMessage).ToArray());
    }

    /// <summary>
    /// No group for ParentId, or no validation result, yields nothing. On an NX assignment error, a
    /// limit of 0 gives the "not supported" message with no arguments. Any other limit, for example
    /// 4, is passed as the argument for the max-modules message.
    /// </summary>
    private IEnumerable<Error> GetControlElectronicsErrors(IReadonlyControlUnitAdapter controlUnit)
    {
        var ceGroup = _project.ControlElectronics.GetControlElectronics(controlUnit.ParentId);
        var validationResult = ceGroup?.ValidateControlElectronics.GetResult();
        if (validationResult is null)
            yield break;

        if (validationResult.MaxNxModulesAssignment is ValidationResult.Error)
            yield return validationResult.MaxAssignableNxModules == 0 ? 
                             new Error("ID_CE_ValidationNxModulesNotSupported") :
                             new Error("ID_CE_ValidationMaxNxModulesMessage", validationResult.MaxAssignableNxModules);
    }

    /// <summary>
    /// The two flags are checked independently, so zero, one or both errors can be produced.
    /// </summary>
    private static IEnumerable<Error> GetTerminalModuleErrors(IReadonlyControlUnitAdapter controlUnit)
    {
        TerminalModuleValidationData tmValidationResult = controlUnit.GetTerminalModuleValidationData();
        if (tmValidationResult.Flags.InvalidTerminalModuleError)
            yield return new Error("ID_Validation_TerminalModulesNotSupportedMessage");

        if (tmValidationResult.Flags.Unsupported828dCombiTerminalModuleError)
            yield return new Error("Sizer_ID_828DCombi_TerminalModule_Non_Compatible_Message");
    }

    /// <summary>
    /// Each of the three flags adds its own error, so several can appear together.
    /// </summary>
    private static IEnumerable<Error> GetCrossControlUnitErrors(IReadonlyControlUnitAdapter controlUnit)
    {
        CrossControlUnitValidationFlags crossCuValidationFlags = controlUnit.CrossControlUnitValidator.GetResult().Flags;

        if (crossCuValidationFlags.CombiSeparatedError)
            yield return new Error("Sizer_ID_Validation_CombiAxesAreDistributedErrorMessage");

        if (crossCuValidationFlags.Combi828DMomoSeparatedError)
            yield return new Error("Sizer_ID_CombiValidation_828DMomoSeparation");

        if (crossCuValidationFlags.CombiMixedOtherAxesWith828DError)
            yield return new Error("Sizer_ID_Validation_CombisDevices_Msg");
    }

    /// <summary>
    /// Independent checks, as above. The line module count error reports that the topology cannot
    /// be shown.
    /// </summary>
    private static IEnumerable<Error> GetAssignmentErrors(IReadonlyControlUnitAdapter controlUnit)
    {
        AssignmentValidationData assignmentValidation = controlUnit.GetAssignmentValidationData();
        if (assignmentValidation.Flags.MaxLineModuleCountExceededError)
            yield return new Error("Sizer_ID_DriveCliq_Topology_CannotBeShown");

        if (assignmentValidation.Flags.MaxCombiParticipantsExceededError)
            yield return new Error("Sizer_ID_MaxCombiParticipantsExceededErrorRule_Message");

        if (assignmentValidation.Flags.CombiNotSupportedError)
            yield return new Error("Sizer_ID_CU_CombiNotSupportedMessage");
    }

    /// <summary>
    /// string.Format runs only when arguments exist, so translated text without arguments is
    /// returned unchanged and any braces in it are not treated as placeholders. For
    /// ("ID_CE_ValidationMaxNxModulesMessage", 4), the translated text has its placeholder filled
    /// with 4.
    /// </summary>
    private string GetMessage(Error error)
    {
        string message = _globalization.GetTranslatedText(error.TextId, true);
        if (error.MessageArgs.Length > 0)
            message = string.Format(message, error.MessageArgs);
        return message;
    }

    /// <summary>
    /// Because of params, an Error created without arguments gets an empty MessageArgs array, which
    /// is what GetMessage checks.
    /// </summary>
    private sealed record Error(string TextId, params object[] MessageArgs);
}
