/*
 * Maps validation outcomes to status images for the UI. Single ValidationResult values map to
 * 15-pixel icons or to their string IDs. Dimensioning status objects map to 20-pixel icons, or to
 * more specific error and warning icons that name the failing area.
 * GetDimensioningIcon4ConverterState is the public entry for status objects and picks one of two
 * private decision chains by the runtime type of the status. In each chain the overall
 * Ok_Applicability result is tested first, and the detail fields only refine the Error and Warning
 * cases.
 */
using System.Windows;
using System.Windows.Media;

using Desktop.Common.UI.Icons;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Desktop.Common.UI.Frontend
{
    public class ImageProvider
    {
        private readonly ISizerGlobalization _globalization;

        public ImageProvider(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        /// <summary>
        /// Any value other than the four named results, including Unknown, gets the unknown icon.
        /// </summary>
        public ImageSource GetDimensioningIcon4Result(ValidationResult valResult)
        {
            return 
                valResult switch
                {
                    ValidationResult.Ok => Desktop.Common.UI.Icons.ImageProvider.StatusOk15Image ,
                    ValidationResult.Warning => Desktop.Common.UI.Icons.ImageProvider.StatusWarning15Image ,
                    ValidationResult.Error => Desktop.Common.UI.Icons.ImageProvider.StatusError15Image ,
                    ValidationResult.Irrelevant => Desktop.Common.UI.Icons.ImageProvider.StatusIrrelevant15Image ,
                    _ => Desktop.Common.UI.Icons.ImageProvider.StatusUnknown15Image
                };
        }
        /// <summary>
        /// Static, so it needs no instance. Unlike the icon method above, unmatched values fall
        /// back to the irrelevant ID rather than an unknown one.
        /// </summary>
        public static string GetDimensioningImageId4Result(ValidationResult valResult)
        {
            return
                valResult switch
                {
                    ValidationResult.Ok => "ID_StatusOK_15x15",
                    ValidationResult.Warning => "ID_StatusWarning_15x15",
                    ValidationResult.Error => "ID_StatusError_15x15",
                    ValidationResult.Irrelevant => "ID_StatusIrrelevant_15x15",
                    _ => "ID_StatusIrrelevant_15x15"
                };
        }

        /// <summary>
        /// A null status fails the type test, so it goes to the general chain, which returns the
        /// 20-pixel error icon for it.
        /// </summary>
        public ImageSource GetDimensioningIcon4ConverterState(DimensioningStatusBase dimensioningStatusBase)
        {
            if (dimensioningStatusBase is FreqConvDimensioningStatus frequencyConverter)
            {
                return GetDimensioningIcon4FrequencyConverterState(frequencyConverter);
            }

            return GetDimensioningIcon4ConverterDimState(dimensioningStatusBase);
        }
        
        private ImageSource GetDimensioningIcon4ConverterDimState(DimensioningStatusBase dimensioningStatusBase)
        {
            if (dimensioningStatusBase is null)
            {
                return UI.Icons.ImageProvider.StatusError20Image;
            }

            // Error refinements are checked in order. An environment error wins over a load error,
            // and the load check applies only when the status is a DimensioningStatus. Anything
            // else keeps the plain error icon.
            if (dimensioningStatusBase.Ok_Applicability == ValidationResult.Error)
            {
                if (dimensioningStatusBase.Environment.SumState == ValidationResult.Error)
                {
                    return Desktop.Common.UI.Icons.ImageProvider.StatusErrorEnvironmentImage;
                }
                if (dimensioningStatusBase is DimensioningStatus converterDimensioning &&
                    converterDimensioning.Ok_Load == ValidationResult.Error)
                {
                    return Desktop.Common.UI.Icons.ImageProvider.StatusErrorLoadImage;
                }

                return Desktop.Common.UI.Icons.ImageProvider.StatusError20Image;
            }

            if (dimensioningStatusBase.Ok_Applicability == ValidationResult.Warning)
            {
                // Only a DimensioningStatus whose continuous converter current is a warning gets
                // the temperature warning icon. Any other warning case gets the plain warning
                // icon.
                if (dimensioningStatusBase is DimensioningStatus warningDimensioning &&
                    warningDimensioning.Load.Ok_Converter_Current_Continuous == ValidationResult.Warning)
                {
                    return Desktop.Common.UI.Icons.ImageProvider.StatusWarningTemperatureImage;
                }
                return Desktop.Common.UI.Icons.ImageProvider.StatusWarning20Image;
            }

            if (dimensioningStatusBase.Ok_Applicability == ValidationResult.Irrelevant)
            {
                return Desktop.Common.UI.Icons.ImageProvider.StatusIrrelevant20Image;
            }

            if (dimensioningStatusBase.Ok_Applicability == ValidationResult.Unknown)
            {
                return Desktop.Common.UI.Icons.ImageProvider.StatusUnknown20Image;
            }

            if (dimensioningStatusBase.Ok_Applicability == ValidationResult.Ok)
            {
                return Desktop.Common.UI.Icons.ImageProvider.StatusOk20Image;
            }

            // Reached only by result values not tested above.
            return Desktop.Common.UI.Icons.ImageProvider.StatusUnknown20Image;
        }

        private ImageSource GetDimensioningIcon4FrequencyConverterState(FreqConvDimensioningStatus baseTypeState)
        {
            if (baseTypeState is null)
            {
                return Desktop.Common.UI.Icons.ImageProvider.StatusError20Image;
            }

            // The order of the checks sets their priority. Example: with Ok_Environment Ok,
            // Ok_Mains Error and Ok_Load Error, the compatibility test matches first and the
            // compatibility error icon is returned, even though the load is also in error.
            if (baseTypeState.Ok_Applicability == ValidationResult.Error)
            {
                if (baseTypeState.Ok_Environment == ValidationResult.Error)
                {
                    return Desktop.Common.UI.Icons.ImageProvider.StatusErrorEnvironmentImage;
                }

                // Any one of constraints, mains or pulse frequency in error is enough for the
                // compatibility icon.
                if (baseTypeState.Ok_Constraints == ValidationResult.Error || baseTypeState.Ok_Mains == ValidationResult.Error || baseTypeState.Ok_PulseFrequency == ValidationResult.Error)
                {
                    return Desktop.Common.UI.Icons.ImageProvider.StatusErrorCompatibilityImage;
                }
                
                // The calculated overload result is read from Load, so a calculated overload error
                // is reported as the temperature error icon before Ok_Load is looked at.
                if (baseTypeState.Load.Ok_Converter_Overload_Calculated == ValidationResult.Error)
                {
                    return Desktop.Common.UI.Icons.ImageProvider.StatusErrorTemperatureImage;
                }

                if (baseTypeState.Ok_Load == ValidationResult.Error)
                {
                    return Desktop.Common.UI.Icons.ImageProvider.StatusErrorLoadImage;
                }

                return Desktop.Common.UI.Icons.ImageProvider.StatusError20Image;
            }

            // Either a calculated-overload warning or a thermal-utilization warning leads to the
            // same temperature warning icon.
            if (baseTypeState.Ok_Applicability == ValidationResult.Warning)
            {
                if (baseTypeState.Load.Ok_Converter_Overload_Calculated == ValidationResult.Warning)
                {
                    return Desktop.Common.UI.Icons.ImageProvider.StatusWarningTemperatureImage;
                }

                if (baseTypeState.Load.Ok_Converter_Thermal_Utilization == ValidationResult.Warning)
                {
                    return Desktop.Common.UI.Icons.ImageProvider.StatusWarningTemperatureImage;
                }

                return Desktop.Common.UI.Icons.ImageProvider.StatusWarning20Image;
            }

            if (baseTypeState.Ok_Applicability == ValidationResult.Irrelevant)
            {
                return Desktop.Common.UI.Icons.ImageProvider.StatusIrrelevant20Image;
            }

            if (baseTypeState.Ok_Applicability == ValidationResult.Unknown)
            {
                return Desktop.Common.UI.Icons.ImageProvider.StatusUnknown20Image;
            }

            if (baseTypeState.Ok_Applicability == ValidationResult.Ok)
            {
                return Desktop.Common.UI.Icons.ImageProvider.StatusOk20Image;
            }

            return Desktop.Common.UI.Icons.ImageProvider.StatusUnknown20Image;
        }

    }
}
