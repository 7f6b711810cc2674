using System;
using System.Linq;
using System.Windows.Media;
using Desktop.Common.UI.Icons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule.Validation;

namespace Desktop.Converter.UI.Frontend.Common
{
    /// <summary>
    /// Picks the single status icon for a line module together with its connected drive modules.
    /// The order of the checks sets the priority.
    /// </summary>
    public class LineModuleImageProvider
    {
        /// <summary>
        /// Returns an image source according to the severity of the passed dimensioning status.
        /// </summary>
        /// <param name="lineModuleDimensioningStatus">The LM status to be evaluated</param>
        /// <param name="axisValidationResult">The status of the connected drive modules.</param>
        internal ImageSource GetDimensioningIcon(DimensioningStatusBase lineModuleDimensioningStatus, CombiMotorModuleDimensioningStatus[] axisValidationResult)
        {
            // Missing input is shown as a generic error, not as unknown.
            if (lineModuleDimensioningStatus == null || axisValidationResult == null)
            {
                return ImageProvider.StatusError20Image;
            }

            // A line module error takes precedence over every drive module result.
            if (lineModuleDimensioningStatus.Ok_Applicability == ValidationResult.Error)
            {
                return GetErrorImage(lineModuleDimensioningStatus);
            }

            // Entries may hold a null status, so every test on modules below uses null-conditional
            // access; the array entries themselves must not be null.
            var modules = axisValidationResult.Select(x => x.MotorModuleDimensioningStatus).ToArray();

            if (modules.Any(x => x?.Ok_Applicability == ValidationResult.Error))
            {
                return GetErrorImage(modules);
            }

            // The combination, construction and rated current errors are checked only after the
            // module applicability errors, so an applicability error decides the icon first.
            if (axisValidationResult.Any(x => x.MotorConverterCombination == ValidationResult.Error))
            {
                return ImageProvider.StatusErrorCompatibilityImage;
            }
            if (axisValidationResult.Any(x => x.TypeOfConstruction == ValidationResult.Error))
            {
                return ImageProvider.StatusError20Image;
            }
            if (axisValidationResult.Any(x => x.RatedCurrent == ValidationResult.Error))
            {
                return ImageProvider.StatusErrorLoadImage;
            }
            
            // Warnings are considered only once no error of any kind was found, with the line
            // module again checked before the drive modules.
            if (lineModuleDimensioningStatus.Ok_Applicability == ValidationResult.Warning)
            {
                return GetWarningImage(lineModuleDimensioningStatus);
            }
            if (modules.Any(x => x?.Ok_Applicability == ValidationResult.Warning))
            {
                return GetWarningImage(modules);
            }
            // NotCheckable is tested before NotChecked and Ok, so one not-checkable module
            // overrides an Ok line module.
            if (lineModuleDimensioningStatus.Ok_Applicability == ValidationResult.Irrelevant ||
                modules.Any(x => x?.Ok_Applicability == ValidationResult.Irrelevant))
            {
                return ImageProvider.StatusIrrelevant20Image;
            }

            if (lineModuleDimensioningStatus.Ok_Applicability == ValidationResult.Unknown ||
                modules.Any(x => x?.Ok_Applicability == ValidationResult.Unknown))
            {
                return ImageProvider.StatusUnknown20Image;
            }
            // One Ok status is enough, provided nothing ranked higher matched; an empty module
            // list then depends only on the line module.
            if (lineModuleDimensioningStatus.Ok_Applicability == ValidationResult.Ok ||
                modules.Any(x => x?.Ok_Applicability == ValidationResult.Ok))
            {
                return ImageProvider.StatusOk20Image;
            }

            // Reached when no status matches any of the listed results.
            return ImageProvider.StatusUnknown20Image;
        }

        /// <summary>
        /// Returns the correct error image for the current <see cref="DimensioningStatusBase"/>.
        /// </summary>
        /// <param name="status">The current <see cref="DimensioningStatusBase"/></param>
        /// <returns>The error image according to the enviroment state.</returns>
        private ImageSource GetErrorImage(DimensioningStatusBase status)
        {
            if (status.Environment.SumState == ValidationResult.Error)
            {
                return ImageProvider.StatusErrorEnvironmentImage;
            }
            // This cast throws for any status that is not a LineModuleDimensioningStatus. The only
            // caller passes the line module status.
            if (((LineModuleDimensioningStatus)status).Ok_Power == ValidationResult.Error)
            {
                return ImageProvider.StatusErrorLoadImage;
            }
            return ImageProvider.StatusError20Image;
        }

        /// <summary>
        /// Returns the correct error image for the current <see cref="DimensioningStatus"/> array.
        /// </summary>
        /// <param name="statuses">The current <see cref="DimensioningStatus"/></param>
        /// <returns>The error image according to the enviroment state.</returns>
        private ImageSource GetErrorImage(DimensioningStatus[] statuses)
        {
            // Environment errors win over load errors when both are present.
            if (statuses.Any(x => x?.Environment?.SumState == ValidationResult.Error))
            {
                return ImageProvider.StatusErrorEnvironmentImage;
            }
            if (statuses.Any(x => x?.Ok_Load == ValidationResult.Error))
            {
                return ImageProvider.StatusErrorLoadImage;
            }

            return ImageProvider.StatusError20Image;
        }

        /// <summary>
        /// Returns the correct warning image for the current <see cref="DimensioningStatusBase"/>.
        /// </summary>
        /// <param name="status">The current <see cref="DimensioningStatusBase"/></param>
        /// <returns>The Warning image according to the thermal state.</returns>
        private ImageSource GetWarningImage(DimensioningStatusBase status)
        {
            // The pattern match keeps other status types on the generic warning icon.
            if (status is LineModuleDimensioningStatus lmStatus &&
                lmStatus.Power.Ok_LineModule_Power_Thermal_Utilization == ValidationResult.Warning)
            {
                return ImageProvider.StatusWarningTemperatureImage;
            }

            return ImageProvider.StatusWarning20Image;
        }

        /// <summary>
        /// Returns the correct warning image for the current <see cref="DimensioningStatus"/> array.
        /// </summary>
        /// <param name="statuses">The current <see cref="DimensioningStatus"/></param>
        /// <returns>The Warning image according to the thermal state.</returns>
        private ImageSource GetWarningImage(DimensioningStatus[] statuses)
        {
            // A continuous converter current warning on any module is shown as a temperature
            // warning.
            if (statuses.Any(x => x?.Load?.Ok_Converter_Current_Continuous == ValidationResult.Warning))
            {
                return ImageProvider.StatusWarningTemperatureImage;
            }

            return ImageProvider.StatusWarning20Image;
        }
    }
}
