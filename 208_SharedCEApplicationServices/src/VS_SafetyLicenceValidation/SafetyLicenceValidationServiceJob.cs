/*
 * Checks the extended and advanced safety licences that a control unit's configuration provides
 * against its assigned axes. Execute loads the selected control unit through the database adapter
 * and asks the configurator for the configuration status only when that unit has a configuration.
 * It then reads the two licence counts from the status consequences and runs three counting stages
 * through a pipeline that starts from empty flags. When validation cannot run, Execute returns
 * fresh empty flags.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.SafetyLicenceValidation;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.Pipeline;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.CE.ApplicationServices.VS_SafetyLicenceValidation;

public class SafetyLicenceValidationServiceJob : ServiceJobExBase<SafetyLicenceValidationInput, SafetyLicenceValidationResult>
{
    private readonly IConfigurator _configurator;
    private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics;

    public SafetyLicenceValidationServiceJob(IServiceInfrastructure serviceInfrastructure, IConfigurator configurator, IDBAdapterForControlElectronics dbAdapterForControlElectronics) : base(serviceInfrastructure)
    {
        _configurator = configurator;
        _dbAdapterForControlElectronics = dbAdapterForControlElectronics;
    }

    public override SafetyLicenceValidationResult Execute(SafetyLicenceValidationInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        if (input == null)
            return new SafetyLicenceValidationResult(new SafetyLicenceValidationFlags());
        var cuData = _dbAdapterForControlElectronics.GetControlUnitDataById(input.SelectedCuInternalId);
        // A missing control unit record gives null here, which also fails the comparison with
        // true, so both cases skip the configurator call.
        if (cuData?.HasConfig != true)
        {
            return new SafetyLicenceValidationResult(new SafetyLicenceValidationFlags());
        }

        // The status is computed from the input's configuration engine input; the loaded control
        // unit data only gates this call through HasConfig.
        var configurationStatus = _configurator.GetStatus(input.ConfigurationEngineServiceInput, cancelToken);
        return new SafetyLicenceValidationResult(ValidateSafetyLicences(input.AssignedAxes, configurationStatus));
    }

    private SafetyLicenceValidationFlags ValidateSafetyLicences(IEnumerable<ExtendedAxisPropertyContainer> assignedAxes, IConfigurationStatus configurationStatus)
    {
        var safetyLicences = GetSafetyLicences(configurationStatus);
        int totalExtendedSafetyLicences = safetyLicences.ExtendedSafetyLicenseCount;
        int totalAdvancedSafetyLicences = safetyLicences.AdvancedSafetyLicenseCount;

        var pipelineInstance = new Pipeline<IEnumerable<ExtendedAxisPropertyContainer>, SafetyLicenceValidationFlags>();
        // The extended stage receives both totals, while the advanced stage receives only the
        // advanced total. The flags start empty, and the stages are registered in this order
        // before the axes go through GetResultFor.
        pipelineInstance.SetInitialForResult(new SafetyLicenceValidationFlags()).Pipes(
            new ValidateExtendedSafetyLicenceCount(totalExtendedSafetyLicences, totalAdvancedSafetyLicences),
            new ValidateAdvancedSafetyLicenceCount(totalAdvancedSafetyLicences),
            new ValidateTotalSafetyLicenceCount(totalExtendedSafetyLicences, totalAdvancedSafetyLicences));
        return pipelineInstance.GetResultFor(assignedAxes);
    }

    /// <summary>
    /// Retrieve 'ExtendedSafetyLicences' and 'AdvancedSafetyLicences' safety licence count from configuration status consequences
    /// </summary>
    /// <param name="configurationStatus"></param>
    /// <returns> Returns a ValueTuple of extended and advanced safety licence counts
    /// Returns a ValueTuple (0, 0) if the consequences not found</returns>
    private (int ExtendedSafetyLicenseCount, int AdvancedSafetyLicenseCount) GetSafetyLicences(IConfigurationStatus configurationStatus)
    {
        var consequences = configurationStatus?.ConfigurationConsequence?.PrimaryConsequenceDictionary;
        if (consequences == null ||
            !consequences.TryGetValue(ConfigurationConsequenceList.ExtendedSafetyLicenses, out object extSafetyLicences) ||
            !consequences.TryGetValue(ConfigurationConsequenceList.AdvancedSafetyLicenses, out object advSafetyLicences))
        {
            return (0, 0);
        }
        // Both values are unboxed from object, so a consequence stored as anything other than a
        // boxed int throws InvalidCastException. For example, consequences holding 3 extended and
        // 1 advanced licence give (3, 1), while a dictionary holding only the extended entry gives
        // (0, 0).
        return ((int)extSafetyLicences, (int)advSafetyLicences);
    }
}
