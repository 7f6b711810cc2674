/*
 * Turns one two-channel block into the report rows for its details page. The constructor stores
 * the function, renderer and standard, then fills the inherited Title, Graphic, ResultInfos and
 * BlockInfos. It picks which rows to add from the safety standard. The graphic comes from the
 * renderer, whose callback builds a split layout that reads _standard and _function, so those
 * fields are assigned before the graphic is requested. Missing or non-finite values give empty
 * cells, and most texts come from localization ids built by joining a prefix with an enum value's
 * name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels.SafetyLayoutModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.DetailsDataObjects;

/// <summary>
///     A <see cref="DataObjectBase" /> providing properties that represent the properties of a block within in a safety
///     function of the plugin safety report details.
/// </summary>
public class DetailsBlockObject : DetailsComponentObject
{
    /// <summary>
    /// Read only by CreateSafetyLayoutSplit, where it goes into the required-level check together
    /// with _standard.
    /// </summary>
    private readonly Function _function;
    private readonly IControlRenderer _renderer;
    private readonly SafetyStandard _standard;

    /// <summary>
    ///     Initializes a new instance of the <see cref="DetailsBlockObject" /> class.
    /// </summary>
    /// <param name="function">The function.</param>
    /// <param name="group">The block.</param>
    /// <param name="standard">The safety standard.</param>
    /// <param name="renderer">The safety evaluation plugin own renderer.</param>
    /// <param name="cultureProvider">The culture information.</param>
    /// <param name="localization">The localization.</param>
    public DetailsBlockObject(
        Function function,
        TwoChannelGroup group,
        SafetyStandard standard,
        IControlRenderer renderer,
        ICultureProvider cultureProvider,
        ILocalization localization)
        : base(cultureProvider, localization)
    {
        _renderer = renderer;
        _function = function;
        _standard = standard;

        // Used to format Pfh, T1 and the DC values; the T2 text does not use it.
        var culture = cultureProvider.GetCurrentCulture();
        Title = group.Name;
        Graphic = GetBlockGraphic(group);
        IsBlock = true;

        // Values may be null; every row that depends on them then shows an empty text instead of
        // failing.
        var values = (Business.Calculation.SafetyValues?)group.GetSafetyValues();
        // These wrappers supply the per-channel T1, T2, LambdaD and Mttfd values used in the block
        // rows below.
        var channel1 = new ChannelComponent(group.TopChannel);
        var channel2 = new ChannelComponent(group.BottomChannel);

        ResultInfosTitle = ComponentText("Result");
        // IEC 62061 adds Sil and MaxSil, and ISO 13849-1 adds Pl; any other standard adds neither.
        // For example, IEC 62061 yields Sil, MaxSil, Pfh in that order.
        switch (standard)
        {
            case SafetyStandard.Iec62061:
                ResultInfos.Add(new InfoRow(ComponentText("Sil"),
                    values is not null ? Localization.For(values.Sil).Text : ""));
                ResultInfos.Add(new InfoRow(ComponentText("MaxSil"),
                    values is not null ? Localization.For(values.GetSilCl()).Text : ""));
                break;

            case SafetyStandard.Iso138491:
                ResultInfos.Add(new InfoRow(ComponentText("Pl"),
                    values is not null ? Localization.For(values.Pl).Text : ""));
                break;
        }

        // Added for every standard, after the standard-specific rows, so Pfh is always the last
        // result row.
        ResultInfos.Add(new InfoRow(ComponentText("Pfh"), values?.Pfhd.ToExponentialString(culture) ?? ""));

        BlockInfosTitle = ComponentText("TwoChannelComponentInfosTitle");
        switch (standard)
        {
            // The order of these additions is the order the rows appear in the report.
            case SafetyStandard.Iec62061:
                BlockInfos.Add(new InfoRow(ComponentText("Dc.Channel1"),
                    DcText(group.Dc1, group.Dc1EstimationSettings, culture)));
                BlockInfos.Add(new InfoRow(ComponentText("Dc.Channel2"),
                    DcText(group.Dc2, group.Dc2EstimationSettings, culture)));
                AddServiceLifetime(channel1, "Channel1", culture);
                AddServiceLifetime(channel2, "Channel2", culture);
                BlockInfos.Add(new InfoRow(ComponentText("TestIntervallT2.Channel1"), T2Text(channel1)));
                BlockInfos.Add(new InfoRow(ComponentText("TestIntervallT2.Channel2"), T2Text(channel2)));
                BlockInfos.Add(new InfoRow(ComponentText("CcfFactor"), CcfFactorText(values)));
                BlockInfos.Add(new InfoRow(ComponentText("LambdaD.Channel1"), LambdaDText(channel1)));
                BlockInfos.Add(new InfoRow(ComponentText("LambdaD.Channel2"), LambdaDText(channel2)));
                BlockInfos.Add(new InfoRow(ComponentText("LambdaD"), LambdaDText(values)));
                // The architectural constraint row appears only when values exist and the
                // subsystem is a detection subsystem.
                if (values is not null && values.Subsystem == SubsystemType.Detection)
                {
                    var constraintsText = GetText("SafetyEvaluation.SafetyValues.ArchitecturalConstraint." +
                                                  values.ArchitecturalConstraints);
                    BlockInfos.Add(new InfoRow(ComponentText("ArchitecturalConstraints"), constraintsText));
                }

                break;

            case SafetyStandard.Iso138491:
                BlockInfos.Add(new InfoRow(ComponentText("ArchitectureCategory"), CategoryText(values)));
                BlockInfos.Add(new InfoRow(ComponentText("Dc.Channel1"),
                    DcText(group.Dc1, group.Dc1EstimationSettings, culture)));
                BlockInfos.Add(new InfoRow(ComponentText("Dc.Channel2"),
                    DcText(group.Dc2, group.Dc2EstimationSettings, culture)));
                BlockInfos.Add(new InfoRow(ComponentText("Dc.Average"), DcAverageText(values, culture)));
                BlockInfos.Add(new InfoRow(ComponentText("CcfPoints"), CcfPointsText(values)));
                BlockInfos.Add(new InfoRow(ComponentText("Mttfd.Channel1"), MttfdText(channel1)));
                BlockInfos.Add(new InfoRow(ComponentText("Mttfd.Channel2"), MttfdText(channel2)));
                BlockInfos.Add(new InfoRow(ComponentText("Mttfd"), MttfdText(values)));
                break;
        }

        // Ends the constructor so that the local helper below only runs when it is called.
        return;

        // A non-finite T1, such as infinity or NaN, gives an empty cell rather than a printed
        // symbol.
        void AddServiceLifetime(IChannelComponent channel, string textIdPostfix, CultureInfo cultureInfo)
        {
            var t1Text = double.IsFinite(channel.T1) ? channel.T1.ToString(cultureInfo) : "";
            BlockInfos.Add(new InfoRow(ComponentText("MaxServiceLifeTimeT1." + textIdPostfix), t1Text));
        }
    }

    /// <summary>
    /// Returns empty when the values are null or the architecture is None; otherwise it looks up
    /// the text id for the enum name.
    /// </summary>
    private string CategoryText(Business.Calculation.SafetyValues? twoChannelSafetyValues)
    {
        return twoChannelSafetyValues is not { ArchitectureIso: not ArchitectureIso.None }
            ? string.Empty
            : GetText("SafetyEvaluation.SafetyValues.ArchitectureIso." + twoChannelSafetyValues.ArchitectureIso);
    }

    /// <summary>
    /// Gives the localized factor text, then a blank line and one "option: yes" line per selected
    /// estimation option. AppendLine leaves a trailing newline after the last option. A null or
    /// None factor gives an empty string.
    /// </summary>
    private string CcfFactorText(Business.Calculation.SafetyValues? twoChannelSafetyValues)
    {
        if (twoChannelSafetyValues is null || twoChannelSafetyValues.CcfFactor == CcfFactors.None)
        {
            return "";
        }

        var text = new StringBuilder(Localization.GetText("SafetyEvaluation.SafetyValues.CcfFactor." +
                                                          twoChannelSafetyValues.CcfFactor));
        if (twoChannelSafetyValues.CcfFactorEstimationSettings is not null &&
            twoChannelSafetyValues.CcfFactorEstimationSettings.SelectedOptions.Any())
        {
            text.Append("\n\n");
            foreach (var option in twoChannelSafetyValues.CcfFactorEstimationSettings.SelectedOptions)
            {
                text.AppendLine($"{GetText(option)}: {ComponentText("CcfFactorOptionYes")}");
            }
        }

        return text.ToString();
    }

    /// <summary>
    /// Unlike the other helpers, null values give null instead of an empty string. No None check is
    /// made, so every points value is looked up as a text id.
    /// </summary>
    private string? CcfPointsText(Business.Calculation.SafetyValues? twoChannelSafetyValues)
    {
        if (twoChannelSafetyValues is null)
        {
            return null;
        }

        var text = new StringBuilder(Localization.GetText("SafetyEvaluation.SafetyValues.CcfPoint." +
                                                          twoChannelSafetyValues.CcfPoints));
        if (twoChannelSafetyValues.CcfPointsEstimationSettings is not null &&
            twoChannelSafetyValues.CcfPointsEstimationSettings.SelectedOptions.Any())
        {
            text.Append("\n\n");
            foreach (var option in twoChannelSafetyValues.CcfPointsEstimationSettings.SelectedOptions)
            {
                text.AppendLine($"{GetText(option)}: {ComponentText("CcfPointsOptionYes")}");
            }
        }

        return text.ToString();
    }

    /// <summary>
    /// Prefixes a short key with the details component id path shared by all row titles and the
    /// result title.
    /// </summary>
    private string ComponentText(string postfix)
    {
        return GetText("SafetyEvaluation.Report.Details.Component." + postfix);
    }

    /// <summary>
    /// HasError takes the result of HasRequiredLevel for the stored standard and function.
    /// </summary>
    private SafetyLayoutSplit CreateSafetyLayoutSplit(TwoChannelGroup group)
    {
        return new SafetyLayoutSplit
        {
            TopItemsSource = GenerateSafetyLayoutComponents(group.TopChannel),
            BottomItemsSource = GenerateSafetyLayoutComponents(group.BottomChannel),
            HasError = group.HasRequiredLevel(_standard, _function)
        };
    }

    /// <summary>
    /// Null groups are dropped, and each remaining group is wrapped in a Component.
    /// </summary>
    private List<Component> GenerateSafetyLayoutComponents(Channel channel)
    {
        return channel.Groups.FilterNull().Select(g => new Component(g, true)).ToList();
    }

    /// <summary>
    /// Formats the average DC with no decimal places in the given culture, or returns empty for
    /// null values.
    /// </summary>
    private static string DcAverageText(Business.Calculation.SafetyValues? twoChannelSafetyValues, IFormatProvider culture)
    {
        return twoChannelSafetyValues == null ? string.Empty : twoChannelSafetyValues.Dc.ToString("F0", culture);
    }

    /// <summary>
    /// Prints the DC as a whole number, for example 90 as "90". If estimation options were
    /// selected, it adds a blank line and then one localized line for each option.
    /// </summary>
    private string DcText(int dc, DcEstimationSettings? dcEstimationSettings, IFormatProvider culture)
    {
        var text = new StringBuilder(dc.ToString("F0", culture));
        if (dcEstimationSettings is not null && dcEstimationSettings.SelectedOptions.Any())
        {
            text.Append("\n\n");
            foreach (var option in dcEstimationSettings.SelectedOptions)
            {
                text.AppendLine(GetText(option));
            }
        }

        return text.ToString();
    }

    /// <summary>
    /// The renderer receives a factory rather than a finished layout and returns the drawn block as
    /// bytes for the report.
    /// </summary>
    private byte[] GetBlockGraphic(TwoChannelGroup group)
    {
        return _renderer.RenderToByteArray(() => CreateSafetyLayoutSplit(group));
    }

    /// <summary>
    /// For the whole block; the overload below reads the value from a single channel, which is
    /// never null here.
    /// </summary>
    private string LambdaDText(Business.Calculation.SafetyValues? twoChannelSafetyValues)
    {
        return twoChannelSafetyValues == null ? string.Empty : Formatter.FormatResult(twoChannelSafetyValues.LambdaD);
    }

    private string LambdaDText(IChannelComponent channel)
    {
        return Formatter.FormatResult(channel.LambdaD);
    }

    /// <summary>
    /// Empty for null values and for non-finite or negative MTTFd; otherwise a duration with
    /// precision 2.
    /// </summary>
    private string MttfdText(Business.Calculation.SafetyValues? twoChannelSafetyValues)
    {
        if (twoChannelSafetyValues == null)
        {
            return string.Empty;
        }

        if (!double.IsFinite(twoChannelSafetyValues.Mttfd))
        {
            return string.Empty;
        }

        if (twoChannelSafetyValues.Mttfd < 0)
        {
            return string.Empty;
        }

        return Formatter.Duration(twoChannelSafetyValues.Mttfd, 2);
    }

    /// <summary>
    /// Same range checks as the block overload, applied to one channel.
    /// </summary>
    private string MttfdText(IChannelComponent channel)
    {
        if (!double.IsFinite(channel.Mttfd))
        {
            return string.Empty;
        }

        if (channel.Mttfd < 0)
        {
            return string.Empty;
        }

        return Formatter.Duration(channel.Mttfd, 2);
    }

    /// <summary>
    /// A non-finite T2 gives an empty cell. Otherwise T2 is written with no decimals using the
    /// current thread culture, followed by the localized frequency unit.
    /// </summary>
    private string T2Text(IChannelComponent channel)
    {
        if (!double.IsFinite(channel.T2))
        {
            return string.Empty;
        }

        // With frequency None the unit is empty, so T2 = 12.4 yields "12 " with a trailing space.
        var t2Frequency =
            channel.T2Frequency == FrequencyTimeSpan.None ?
                "" :
                GetText(channel.T2Frequency.GetTextId());
        return $"{channel.T2:F0} {t2Frequency}";
    }
}
