/*
 * Checks whether an S7 article fits a selected temperature range. It reads minimum and maximum
 * temperatures for the article and the device type from the product service, under keys chosen by
 * installation orientation. CheckArticleTemperature applies the Siplus rule first. It then takes
 * either the vertical path through CheckTemperature or the horizontal path through
 * IsWithinTemperatureRestrictions, which also falls back to generic TemperatureMin and
 * TemperatureMax values.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Filters.Helper;

public class FilterHelperS7
{
    /// <summary>
    /// Check if temperature value matches the S7 controller temperature range
    /// </summary>
    public static bool CheckArticleTemperature(string mlfb, int? selectedMin, int? selectedMax, bool isVertical, IProductService productService, string deviceType)
    {
        // IsWithinTemperatureRestrictions reads only DeviceTypeId from this device.
        var device  = new Device(" ", deviceType);
        if (!CheckSiplusExtremeTemperature(productService, mlfb, selectedMin, selectedMax, isVertical, deviceType))
        {
            return false;
        }

        if (isVertical)
        {
            if (!CheckTemperature(productService, mlfb, deviceType, selectedMin, selectedMax, true))
            {
                return false;
            }

            // A Siplus article never passes the vertical path, even when its range fits.
            return !IsSiplusExtreme(productService, mlfb);
        }

        return IsWithinTemperatureRestrictions(mlfb, selectedMin, selectedMax, false, productService, device);
    }

    private static bool CheckSiplusExtremeTemperature(IProductService productService, string mlfb, int? selectedMin, int? selectedMax, bool isVertical, string deviceType)
    {
        if (!IsSiplusExtreme(productService, mlfb))
        {
            return true; // We have no restictions here, so it's true by default here
        }

        var propertyKeyMin = GetPropertyKeyMinTemperature(isVertical);
        var propertyKeyMax = GetPropertyKeyMaxTemperature(isVertical);

        var articleMin = GetTemperatureProperty(productService, mlfb, propertyKeyMin);
        var articleMax = GetTemperatureProperty(productService, mlfb, propertyKeyMax);
        var deviceMin = GetTemperatureProperty(productService, deviceType, propertyKeyMin);
        var deviceMax = GetTemperatureProperty(productService, deviceType, propertyKeyMax);
        
        /* If no selected temperatures are given, choose the device's temperature.
           The device should always fit the maximum ranges */
        if (!selectedMin.HasValue) selectedMin = deviceMin;
        // The comparisons below use lifted nullable operators, which are false whenever either
        // side is null. A missing device or article value therefore skips that branch rather than
        // matching it.
        if (!selectedMax.HasValue) selectedMax = deviceMax;
        
        /* If the wished range is within the device temperatures, it does not fit */
        if (selectedMin >= deviceMin && selectedMax <= deviceMax) return false;

        /* If the temperatures fit at least for some part, the article fits */
        if (selectedMin != null && articleMin <= selectedMin) return true;
        // Example with a device range of 0..60: a selection of 10..50 is rejected above. A
        // selection of -25..60 with a Siplus article rated -40..70 passes on the minimum, since
        // -40 <= -25.
        if (selectedMax != null && articleMax >= selectedMax) return true;
        
        /* By default, the article does not fit */
        return false;
    }

    private static bool CheckTemperature(IProductService productService, string mlfb, string deviceType, int? selectedMin, int? selectedMax, bool isVertical)
    {
        var propertyKeyMin = GetPropertyKeyMinTemperature(isVertical);
        var propertyKeyMax = GetPropertyKeyMaxTemperature(isVertical);

        var articleMin = GetArticleProperty(productService, mlfb, propertyKeyMin);
        var articleMax = GetArticleProperty(productService, mlfb, propertyKeyMax);

        var deviceMin = GetArticleProperty(productService, deviceType, propertyKeyMin);
        var deviceMax = GetArticleProperty(productService, deviceType, propertyKeyMax);
        
        // The device range replaces the article range only when both article values are missing,
        // not when just one is.
        if (articleMin.IsNull && articleMax.IsNull)
        {
            // Fallback for accessories:
            var articleType = productService.GetArticleType(mlfb);
            // Articles of type A are accepted without any range check.
            if (articleType == "A") return true;
            
            articleMin = deviceMin;
            articleMax = deviceMax;
        }

        // Both selected bounds must be given and lie inside the article range, inclusive. Against
        // an article range of 0..60, a selection of 0..55 passes and -10..55 fails.
        return (selectedMin != null &&
                selectedMin >= articleMin.AsInt() &&
                selectedMax != null &&
                selectedMax <= articleMax.AsInt());
    }

    private static string GetPropertyKeyMaxTemperature(bool isVertical)
    {
        return isVertical ? "TemperatureMaxVerticalInstallation" : "TemperatureMaxHorizontalInstallation";
    }

    private static string GetPropertyKeyMinTemperature(bool isVertical)
    {
        return isVertical ? "TemperatureMinVerticalInstallation" : "TemperatureMinHorizontalInstallation";
    }

    /// <summary>
    /// Returns null for a missing property, so callers can default it and compare with nullable
    /// semantics.
    /// </summary>
    private static int? GetTemperatureProperty(IProductService productService, string deviceType, string temperatureType)
    {
        var vwu = productService.GetArticlePropertyValue(deviceType, temperatureType);
        if (vwu.IsNull) return null;
        return vwu.AsInt();
    }

    private static bool IsSiplusExtreme(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "Siplus");
    }

    private static bool IsWithinTemperatureRestrictions(string mlfb, int? minTemp, int? maxTemp, bool isVertical, IProductService productService, Device device)
    {
        var propertyKeyMin = GetPropertyKeyMinTemperature(isVertical);
        var propertyKeyMax = GetPropertyKeyMaxTemperature(isVertical);

        var articleMin = GetArticleProperty(productService, mlfb, propertyKeyMin);
        var articleMax = GetArticleProperty(productService, mlfb, propertyKeyMax);
        
        // Each bound falls back separately to the orientation-independent property before the
        // device fallback below is considered.
        if (articleMin.IsNull) articleMin = GetArticleProperty(productService, mlfb, "TemperatureMin");
        if (articleMax.IsNull) articleMax = GetArticleProperty(productService, mlfb, "TemperatureMax");

        var deviceMin = GetArticleProperty(productService, device.DeviceTypeId, propertyKeyMin);
        var deviceMax = GetArticleProperty(productService, device.DeviceTypeId, propertyKeyMax);
        
        if (articleMin.IsNull && articleMax.IsNull)
        {
            // Fallback for accessories:
            var articleType = productService.GetArticleType(mlfb);
            if (articleType == "A") return true;
            
            articleMin = deviceMin;
            articleMax = deviceMax;
        }

        // Example: the horizontal minimum is missing, TemperatureMin is -20, the horizontal
        // maximum is 60 and the selection is -10..55. Since -20 <= -10 and 60 >= 55, the article
        // fits.
        return (minTemp != null &&
                articleMin.AsInt() <= minTemp &&
                maxTemp != null &&
                articleMax.AsInt() >= maxTemp);
    }
    
    private static ValueWithUnit GetArticleProperty(IProductService productService, string mlfb, string propertyName)
    {
        return productService.GetArticlePropertyValue(mlfb, propertyName);
    }
}
