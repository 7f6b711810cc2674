/*
 * Builds one-line, culture-formatted texts for soft starter entries in a result list. One overload
 * describes a soft starter's catalog data, and the other describes a selection result's
 * short-circuit protection. Both take localized labels from TextProvider and compose them with
 * string.Create, so numbers follow the given culture.
 */
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;

internal static class ResultListSoStHelper
{
    public static string Convert(ISoftStarter softStarter, CultureInfo culture)
    {
        // The starter's values are first gathered into an args object, and all text below reads
        // only from it.
        SoftStarterListEntryTextArgs args = new()
        {
            SoftStarterMlfb = softStarter.ArticleNumber.Value,
            EstimatedStartingTime = softStarter.RealStartingTime,
            MaxNoOfStarts = softStarter.MaxNumStartsPerHour.Value,
            ThermalLoad = softStarter.ThermalLoadPercentage.Value,
            RatedCurrent = softStarter.RatedCurrent.Value,
            Class = softStarter.OverloadClass.Value
        };

        string mlfb = args.SoftStarterMlfb;
        // The starting time is passed into the localized text as an argument rather than appended,
        // so the text decides where the value goes.
        string estimatedStartingTime = string.Create(culture, $@"{TextProvider.GetText(@"EstimatedStartingTime", culture, args.EstimatedStartingTime.ToString(culture))}");
        string maximumNumberOfStarts = string.Create(culture, $@"{TextProvider.GetText(@"MaximumNumberOfStarts", culture)} {args.MaxNoOfStarts}");
        string thermalLoad = string.Create(culture, $@"{TextProvider.GetText(@"ThermalLoad", culture)} {args.ThermalLoad} %");
        string ratedCurrent = string.Create(culture, $@"{TextProvider.GetText(@"RatedCurrent", culture)} {args.RatedCurrent} A");
        string @class = $"{args.Class}";

        // The result is the article number, a colon, then the five parts separated by commas.
        return string.Create(culture, $@"{mlfb}: {estimatedStartingTime}, {maximumNumberOfStarts}, {thermalLoad}, {ratedCurrent}, {@class}");
    }

    public static string Convert(SoftStarterDeviceSelectionResult softStarterResult, CultureInfo culture)
    {
        // Only the first protector is described; a null or empty collection gives an empty string.
        ISoftStarterFeederComponent? currentProtector = softStarterResult.ShortCircuitProtectors?.FirstOrDefault();

        if (currentProtector is null)
        {
            return string.Empty;
        }

        string shortCircuitProtector = object.Equals(currentProtector.DeviceType, CpdDeviceTypes.FuseIec)
                ? $"Fuse {currentProtector.ArticleNumber}"
                : currentProtector.ArticleNumber;

        string icu = $@"Icu = {softStarterResult.ShortCircuitCapacityInKa}kA";
        // Max current is appended only when it is a number and the protector is an IEC fuse; NaN
        // adds nothing.
        string maximumCurrentInA = !double.IsNaN(softStarterResult.MaxCurrent) &&
                            object.Equals(currentProtector.DeviceType, CpdDeviceTypes.FuseIec)
                                ? ", " + string.Create(culture, $@"{TextProvider.GetText("Cpd_MaxCurrent", culture)} {softStarterResult.MaxCurrent} A")
                                : string.Empty;

        // When there is no semiconductor fuse, the result still keeps a space before the colon.
        string semiconductorFuse = softStarterResult.SemiconductorFuse is null ? string.Empty : "+" + " " + softStarterResult.SemiconductorFuse.ArticleNumber;

        return string.Create(culture,$@"{shortCircuitProtector} {semiconductorFuse}: {icu}{maximumCurrentInA}");
    }
}
