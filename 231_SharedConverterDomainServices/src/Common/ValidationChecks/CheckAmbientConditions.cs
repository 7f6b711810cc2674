/*
 * Compares a site's ambient conditions with a product's environmental limits and reports one
 * ValidationResult each for installation altitude, ambient temperature and coolant temperature,
 * bundled into a DimensioningStatusEnvironment. Check is the only public entry point. The three
 * private helpers do not depend on each other, and each compares one site value with its matching
 * limit using the tolerance-aware Compare.Double helpers.
 */
using Siemens.Sizer.Significance;
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.Validation;

namespace Shared.Converter.DomainServices.Common.ValidationChecks;
public class CheckAmbientConditions
{
    public static DimensioningStatusEnvironment Check(AmbientConditions? ambientConditions, EnvironmentalConstraints? productEnvironmentalConstraints, CoolingMethod productCoolingMethod)
    {
        // Without either input there is nothing to compare, so all three aspects come back
        // Irrelevant rather than Ok or Error.
        if (ambientConditions == null || productEnvironmentalConstraints == null)
        {
            return new DimensioningStatusEnvironment(ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant);
        }
        ValidationResult altitudeCheck = CheckAltitude(productEnvironmentalConstraints.MaxAltitude, ambientConditions.InstallationAltitude);
        ValidationResult temperatureCheck = CheckTemperature(productEnvironmentalConstraints.MaxAmbientTemperature, ambientConditions.AmbientTemperature);
        ValidationResult coolingMethodCheck = CheckCoolingMethod(productCoolingMethod, productEnvironmentalConstraints.MinCoolantTemperature, productEnvironmentalConstraints.MaxCoolantTemperature, ambientConditions.CoolantTemperature);
        DimensioningStatusEnvironment dimensioningStatusEnvironment = new(altitudeCheck, temperatureCheck, coolingMethodCheck);

        return dimensioningStatusEnvironment;
    }

    /// <summary>
    /// Checks the installation altitude for exceeding the product constraints.
    /// </summary>
    private static ValidationResult CheckAltitude(SZDouble maxAltitude, int installationAltitude)
    {
        // This is Error only when the limit is lower than the site altitude, so a site exactly at
        // the limit passes. For example, a limit of 2000 with a site at 3000 gives Error.
        if (Siemens.Sizer.Significance.Compare.Double.IsLower(maxAltitude, installationAltitude))
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }

    private static ValidationResult CheckTemperature(SZDouble maxAmbientTemperature, int ambientTemperature)
    {
        // This uses the same rule as the altitude check: an ambient temperature equal to the
        // maximum is still Ok.
        if (Siemens.Sizer.Significance.Compare.Double.IsLower(maxAmbientTemperature, ambientTemperature))
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }

    private static ValidationResult CheckCoolingMethod(CoolingMethod productCoolingMethod, SZDouble? minCoolantTemperature, SZDouble? maxCoolantTemperature, double coolantTemperature)
    {
        // Specific checks only for liquid FC
        if (CoolingMethod.Liquid == productCoolingMethod)
        {
            // Liquid-cooled products need both coolant bounds. A missing bound gives Error instead
            // of being skipped, and the null test runs before .Value thanks to short-circuiting.
            // The site coolant temperature must lie inside the closed range, so bounds 5 and 40
            // accept 40 but reject 45.
            if (minCoolantTemperature == null || Siemens.Sizer.Significance.Compare.Double.IsGreater(minCoolantTemperature.Value, coolantTemperature)
            || maxCoolantTemperature == null || Siemens.Sizer.Significance.Compare.Double.IsLower(maxCoolantTemperature.Value, coolantTemperature))
            {
                return ValidationResult.Error;
            }
            return ValidationResult.Ok;
        }
        // Other cooling methods have no coolant limits here, so the coolant aspect is Irrelevant
        // for them.
        return ValidationResult.Irrelevant;
    }
}
