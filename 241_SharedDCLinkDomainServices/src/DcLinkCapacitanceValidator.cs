/*
 * Checks the DC link capacitance of a drive line-up in stages. GetSuitabilityValues and
 * GetSuitabilityLimits gather the actual figures and their limits. GetValidationFlags derives
 * excess and incompatibility flags from these, and GetValidationResults turns values, limits and
 * flags into Ok, Error or Irrelevant for each check. The flags passed to GetValidationResults
 * should come from GetValidationFlags, because the selected-modules result reads them. Limits
 * computed without a selected line module are all null.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.BrakingResistor;
using Shared.DCLink.DomainModel.DcLinkCapacitance;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Siemens.Sizer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.DCLink.DomainServices
{
    public class DcLinkCapacitanceValidator : IDcLinkCapacitanceValidator
    {
        /// <summary>
        /// Capacitor-module data comes from the DC link adapter and braking resistor and module
        /// data from the frequency converter adapter. The motor and line module adapters answer
        /// whether a capacitor module matches.
        /// </summary>
        private readonly IDBAdapterForDcLink _dbAdapterForDcLink;
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        private readonly IDBAdapterForMotorModules _dbAdapterForMotorModules;
        private readonly IDBAdapterForLineModules _dbAdapterForLineModules;

        public DcLinkCapacitanceValidator(
            IDBAdapterForDcLink dbAdapterForDcLink,
            IDBAdapterForFreqConv dbAdapterForFreqConv,
            IDBAdapterForMotorModules dbAdapterForMotorModules,
            IDBAdapterForLineModules dbAdapterForLineModules)
        {
            _dbAdapterForDcLink = dbAdapterForDcLink;
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _dbAdapterForMotorModules = dbAdapterForMotorModules;
            _dbAdapterForLineModules = dbAdapterForLineModules;
        }

        public DcLinkCapacitanceSuitabilityValues GetSuitabilityValues(
            IEnumerable<string> capacitorModules,
            IList<BrakingModuleValidationData> brakingModules,
            CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues)
        {
            // Counts every listed entry, repeats included; capacitance later uses the first order
            // number's value for all of them.
            var numberOfCapacitorModules = GetNumberOfCapacitorModules(capacitorModules);
            // Required capacitance is the sum over the braking modules and does not depend on the
            // line module.
            var requiredCapacitanceActual = GetRequiredCapacitanceActual(brakingModules);
            var dcLinkCapacitanceActual = GetDcLinkCapacitanceActual(capacitorModules, calculatedTotalCapacitanceValues, numberOfCapacitorModules);

            return new DcLinkCapacitanceSuitabilityValues
            {
                RequiredCapacitance = requiredCapacitanceActual,
                DcLinkCapacitance = dcLinkCapacitanceActual,
                SelectedCapacitorModules = numberOfCapacitorModules
            };
        }

        public DcLinkCapacitanceSuitabilityLimits GetSuitabilityLimits(
            IEnumerable<string> capacitorModules,
            CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues,
            ILineModuleDataForDcLink lineModuleData,
            AmbientConditions ambientConditions,
            int numberOfParallelConnections,
            double? calculatedMinUnderVoltage,
            double? lineVoltage,
            IEnumerable<string> motorModuleOrderNumbers)
        {
            var numberOfCapacitorModules = GetNumberOfCapacitorModules(capacitorModules);
            // This limit is computed with the same formula and inputs as the actual DC link
            // capacitance: module totals plus selected capacitor modules. It is null without a
            // selected line module.
            var requiredCapacitanceLimit = GetRequiredCapacitanceLimit(lineModuleData, capacitorModules, calculatedTotalCapacitanceValues, numberOfCapacitorModules);
            var dcLinkCapacitanceLimit = GetDcLinkCapacitanceLimit(lineModuleData, ambientConditions, numberOfParallelConnections, calculatedMinUnderVoltage, lineVoltage);
            // Order matters here: the selected-modules limit is derived from the DC link limit
            // computed on the line above.
            var selectedCapacitorModulesLimit = GetSelectedCapacitorModulesLimit(lineModuleData, capacitorModules, motorModuleOrderNumbers, calculatedTotalCapacitanceValues, dcLinkCapacitanceLimit);

            return new DcLinkCapacitanceSuitabilityLimits
            {
                RequiredCapacitanceLimit = requiredCapacitanceLimit,
                DcLinkCapacitanceLimit = dcLinkCapacitanceLimit,
                SelectedCapacitorModulesLimit = selectedCapacitorModulesLimit
            };
        }

        public DcLinkCapacitanceValidationResult GetValidationResults(
            ILineModuleDataForDcLink lineModuleData,
            DcLinkCapacitanceSuitabilityValues suitabilityValues,
            DcLinkCapacitanceSuitabilityLimits suitabilityLimits,
            DcLinkCapacitanceValidationFlags validationFlags)
        {
            var requiredCapacitanceResult = GetRequiredCapacitanceValidationResult(lineModuleData, suitabilityValues, suitabilityLimits);
            var dcLinkCapacitanceResult = GetDcLinkCapacitanceValidationResult(lineModuleData, suitabilityValues, suitabilityLimits);
            // The selected-modules result turns to Error on the incompatibility flags, so
            // validationFlags must match these values and limits.
            var selectedCapacitorModulesResult = GetSelectedCapacitorModulesResult(validationFlags, suitabilityValues, suitabilityLimits);

            return new DcLinkCapacitanceValidationResult
            {
                RequiredCapacitanceResult = requiredCapacitanceResult,
                DcLinkCapacitanceResult = dcLinkCapacitanceResult,
                SelectedCapacitorModulesResult = selectedCapacitorModulesResult
            };
        }

        public DcLinkCapacitanceValidationFlags GetValidationFlags(
            IEnumerable<string> motorModuleOrderNumbers,
            ILineModuleDataForDcLink lineModuleData,
            DcLinkCapacitanceSuitabilityValues suitabilityValues,
            DcLinkCapacitanceSuitabilityLimits suitabilityLimits)
        {
            // Both compatibility lookups run even when no line module is selected; null line
            // module data passes a null order number to the adapter.
            var hasCapacitorModuleForMotorModule = _dbAdapterForMotorModules.HasCapacitorModuleMatch(motorModuleOrderNumbers);
            var hasCapacitorModuleForLineModule = _dbAdapterForLineModules.HasCapacitorModuleMatch(lineModuleData?.GetSelectedBaseTypeOrderNumber());

            var hasExcessCapacitorModules = HasExcessCapacitorModules(suitabilityValues, suitabilityLimits);

            // Incompatibility is reported only when there are excess capacitor modules and a line
            // module is selected; otherwise both flags stay false even if an adapter finds no
            // match.
            var incompatibleMotorModule = hasExcessCapacitorModules &&
                                          IsLineModuleSelected(lineModuleData) &&
                                          !hasCapacitorModuleForMotorModule;

            var incompatibleLineModule = hasExcessCapacitorModules &&
                                         IsLineModuleSelected(lineModuleData) &&
                                         !hasCapacitorModuleForLineModule;

            // The insufficient-capacitance flag is set only when this check returns Error, not
            // when it returns Irrelevant.
            var requiredCapacitanceResult = GetRequiredCapacitanceValidationResult(lineModuleData, suitabilityValues, suitabilityLimits);

            var insufficientDcLinkCapacitance = requiredCapacitanceResult == ValidationResult.Error;

            return new DcLinkCapacitanceValidationFlags
            {
                IncompatibleMotorModule = incompatibleMotorModule,
                IncompatibleLineModule = incompatibleLineModule,
                ExcessCapacitorModules = hasExcessCapacitorModules,
                InsufficientDcLinkCapacitance = insufficientDcLinkCapacitance
            };
        }

        private double GetRequiredCapacitanceActual(IList<BrakingModuleValidationData> brakingModules)
        {
            double requiredCapacitance = 0;
            // No braking modules means zero required capacitance, which the required-capacitance
            // check treats as Irrelevant.
            if (brakingModules == null || brakingModules.Count == 0) return requiredCapacitance;
            foreach (var validationData in brakingModules)
            {
                var brakingResistorData = _dbAdapterForFreqConv.GetBrakingResistorDataByID(validationData.ResistorId);
                var brakingModuleData = _dbAdapterForFreqConv.GetBrakingModuleDataById(validationData.ModuleId);
                // Example: a first module whose resistor gives 100, plus a second whose resistor
                // has no value but whose braking module gives 50, sums to 150.
                requiredCapacitance += GetRequiredCapacitance(brakingResistorData, brakingModuleData);
            }
            return requiredCapacitance;
        }


        private double GetRequiredCapacitance(BrakingResistorData brakingResistorData, BrakingModuleData brakingModuleData)
        {
            var requiredCapacitance = brakingResistorData?.RequiredCapacitance?.Value;
            // The resistor's value takes precedence. The braking module's value is used only when
            // the resistor or its value is missing, and 0 when both are missing.
            return requiredCapacitance ?? brakingModuleData?.RequiredCapacitance?.Value ?? 0;
        }

        private double GetDcLinkCapacitanceActual(
            IEnumerable<string> capacitorModules,
            CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues,
            int numberOfCapacitorModules)
        {
            return CalculateCapacitance(capacitorModules, calculatedTotalCapacitanceValues, numberOfCapacitorModules);
        }

        private double? GetRequiredCapacitanceLimit(
            ILineModuleDataForDcLink lineModuleData,
            IEnumerable<string> capacitorModules,
            CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues,
            int numberOfCapacitorModules)
        {
            if (!IsLineModuleSelected(lineModuleData))
            {
                return null;
            }

            return CalculateCapacitance(capacitorModules, calculatedTotalCapacitanceValues, numberOfCapacitorModules);
        }

        private double? GetDcLinkCapacitanceLimit(
            ILineModuleDataForDcLink lineModuleData,
            AmbientConditions ambientConditions,
            int numberOfParallelConnections,
            double? calculatedMinUnderVoltage,
            double? lineVoltage)
        {
            // Null line module data or a missing provider yields no limit, and the DC link check
            // then returns Ok for a selected line module.
            var maxDriveLineUpProvider = lineModuleData?.GetMaxDriveLineUpProvider();

            if (!IsLineModuleSelected(lineModuleData) || maxDriveLineUpProvider == null)
            {
                return null;
            }

            return maxDriveLineUpProvider.GetAdjustedMaxDriveLineUp(
                ambientConditions,
                numberOfParallelConnections,
                calculatedMinUnderVoltage,
                lineVoltage);
        }

        private int? GetSelectedCapacitorModulesLimit(
            ILineModuleDataForDcLink lineModuleData,
            IEnumerable<string> capacitorModules,
            IEnumerable<string> motorModuleOrderNumbers,
            CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues,
            double? dcLinkCapacitanceLimit)
        {
            if (!IsLineModuleSelected(lineModuleData))
            {
                return null;
            }

            var hasCapacitorModuleForMotorModule = _dbAdapterForMotorModules.HasCapacitorModuleMatch(motorModuleOrderNumbers);
            var hasCapacitorModuleForLineModule = _dbAdapterForLineModules.HasCapacitorModuleMatch(lineModuleData?.GetSelectedBaseTypeOrderNumber());

            // If either module type has no matching capacitor module, the limit is 0, so any
            // selected capacitor module counts as excess.
            if (!hasCapacitorModuleForMotorModule || !hasCapacitorModuleForLineModule)
            {
                return 0;
            }

            // Only the first order number sets the per-module capacitance; a blank one falls back
            // to the adapter's parameterless lookup.
            var capacitorModuleOrderNumber = capacitorModules?.FirstOrDefault();
            var capacitorModuleData = GetCapacitorModule(capacitorModuleOrderNumber);

            var singleCapacitorModuleCapacitance = capacitorModuleData?.Capacitance?.Value;

            // Guards the division below against a zero or negative per-module capacitance. A null
            // result here makes the selected-modules check Irrelevant.
            if (!singleCapacitorModuleCapacitance.HasValue ||
                Compare.Double.IsLowerOrEqual(singleCapacitorModuleCapacitance.Value, 0) ||
                !dcLinkCapacitanceLimit.HasValue || calculatedTotalCapacitanceValues == null)
            {
                return null;
            }

            var calculatedTotalCapacitance = GetCalculatedTotalCapacitance(calculatedTotalCapacitanceValues);

            // Example: a limit of 20000, an existing total of 14500 and 4100 per module give 5500
            // / 4100 = 1.34, floored to 1 module. A total already above the limit gives a negative
            // quotient, clamped to 0.
            var remainingCapacitance = dcLinkCapacitanceLimit.Value - calculatedTotalCapacitance;
            var numberOfRemainingCapacitorModules = remainingCapacitance / singleCapacitorModuleCapacitance.Value;
            numberOfRemainingCapacitorModules = Math.Max(0, numberOfRemainingCapacitorModules);

            return (int)Math.Floor(numberOfRemainingCapacitorModules);
        }

        private ValidationResult GetRequiredCapacitanceValidationResult(
            ILineModuleDataForDcLink lineModuleData,
            DcLinkCapacitanceSuitabilityValues suitabilityValues,
            DcLinkCapacitanceSuitabilityLimits suitabilityLimits)
        {
            // Zero required capacitance, such as when there are no braking modules, makes the
            // check Irrelevant.
            if (!IsLineModuleSelected(lineModuleData) || suitabilityValues.RequiredCapacitance == 0)
            {
                return ValidationResult.Irrelevant;
            }

            // Equal values already count as Error. When the limit comes from the same inputs as
            // the actual DC link capacitance, this fails once the braking modules need at least
            // the capacitance the line-up provides.
            if (suitabilityValues.RequiredCapacitance.HasValue &&
                suitabilityLimits.RequiredCapacitanceLimit.HasValue &&
                Compare.Double.IsGreaterOrEqual(
                    suitabilityValues.RequiredCapacitance.Value,
                    suitabilityLimits.RequiredCapacitanceLimit.Value))
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        private ValidationResult GetDcLinkCapacitanceValidationResult(
            ILineModuleDataForDcLink lineModuleData,
            DcLinkCapacitanceSuitabilityValues suitabilityValues,
            DcLinkCapacitanceSuitabilityLimits suitabilityLimits)
        {
            if (!IsLineModuleSelected(lineModuleData))
            {
                return ValidationResult.Irrelevant;
            }

            // Error once the DC link capacitance reaches the line module's adjusted maximum; a
            // missing value or limit lets it pass as Ok.
            if (suitabilityValues.DcLinkCapacitance.HasValue &&
                suitabilityLimits.DcLinkCapacitanceLimit.HasValue &&
                Compare.Double.IsGreaterOrEqual(
                    suitabilityValues.DcLinkCapacitance.Value,
                    suitabilityLimits.DcLinkCapacitanceLimit.Value))
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        private ValidationResult GetSelectedCapacitorModulesResult(
            DcLinkCapacitanceValidationFlags validationFlags,
            DcLinkCapacitanceSuitabilityValues suitabilityValues,
            DcLinkCapacitanceSuitabilityLimits suitabilityLimits)
        {
            // Either count missing gives Irrelevant, which covers every case where the limit
            // calculation returned null.
            if (!suitabilityValues.SelectedCapacitorModules.HasValue || !suitabilityLimits.SelectedCapacitorModulesLimit.HasValue)
            {
                return ValidationResult.Irrelevant;
            }

            // GetValidationFlags sets the incompatibility flags only together with excess modules,
            // so with its flags this comes down to the excess check.
            if (HasExcessCapacitorModules(suitabilityValues, suitabilityLimits) ||
                validationFlags.IncompatibleMotorModule ||
                validationFlags.IncompatibleLineModule)
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        private bool HasExcessCapacitorModules(
            DcLinkCapacitanceSuitabilityValues suitabilityValues,
            DcLinkCapacitanceSuitabilityLimits suitabilityLimits)
        {
            var selectedCapacitorModules = suitabilityValues.SelectedCapacitorModules;
            var selectedCapacitorModulesLimit = suitabilityLimits.SelectedCapacitorModulesLimit;

            // GetValueOrDefault lets the comparison run first, and the HasValue checks then make
            // any missing count mean no excess. Example: 3 selected against a limit of 1 is
            // excess; 3 against a null limit is not.
            return selectedCapacitorModules.GetValueOrDefault() > selectedCapacitorModulesLimit.GetValueOrDefault() &&
                   selectedCapacitorModules.HasValue &&
                   selectedCapacitorModulesLimit.HasValue;
        }

        private bool IsLineModuleSelected(ILineModuleDataForDcLink lineModuleData)
        {
            var lineModuleType = lineModuleData?.LineModuleType;
            // LineModule.Irrelevant counts as not selected, the same as missing data.
            return lineModuleType.HasValue && lineModuleType != LineModule.Irrelevant;
        }

        private double CalculateCapacitance(
            IEnumerable<string> capacitorModules,
            CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues,
            int numberOfCapacitorModules)
        {
            // Example: totals of 1000, 2000 and 3000 give 6000. Adding 2 modules of 4100 gives
            // 14200.
            var totalCapacitance = GetCalculatedTotalCapacitance(calculatedTotalCapacitanceValues);

            // With no capacitor modules, only the module totals are returned and the adapter is
            // not queried.
            if (capacitorModules == null || !capacitorModules.Any())
            {
                return totalCapacitance;
            }

            var capacitorModuleOrderNumber = capacitorModules.FirstOrDefault();
            // The adapter is called directly here, with no blank-order-number fallback; an unknown
            // module adds 0 per module.
            CapacitorModuleData capacitorModuleData = _dbAdapterForDcLink.GetCapacitorModule(capacitorModuleOrderNumber);
            var capacitorModuleCapacitance = capacitorModuleData?.Capacitance?.Value ?? 0;

            return totalCapacitance + numberOfCapacitorModules * capacitorModuleCapacitance;
        }

        private double GetCalculatedTotalCapacitance(
            CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues)
        {
            // Missing totals count as zero capacitance.
            if (calculatedTotalCapacitanceValues == null)
            {
                return 0;
            }

            return calculatedTotalCapacitanceValues.TotalBrakingModuleCapacitance +
                   calculatedTotalCapacitanceValues.TotalLineModuleCapacitance +
                   calculatedTotalCapacitanceValues.TotalMotorModuleCapacitance;
        }

        private int GetNumberOfCapacitorModules(IEnumerable<string> capacitorModules)
        {
            if (capacitorModules == null)
            {
                return 0;
            }

            // Count() walks the whole sequence, and each duplicate counts separately.
            return capacitorModules.Count();
        }

        private CapacitorModuleData GetCapacitorModule(string orderNumber)
        {
            // A null, empty or whitespace order number uses the adapter's parameterless lookup
            // instead.
            if (string.IsNullOrWhiteSpace(orderNumber))
            {
                return _dbAdapterForDcLink.GetCapacitorModule();
            }

            return _dbAdapterForDcLink.GetCapacitorModule(orderNumber);
        }
    }
}
