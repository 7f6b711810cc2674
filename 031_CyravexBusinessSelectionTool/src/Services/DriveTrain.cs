/*
 * Describes a drive train made of a motor article and a gearbox article on a network, together
 * with the real device it maps to, and builds its order text. GetDriveTrainText asks the product
 * service for each article's text in the current culture. For each article it then appends the
 * option rows as Key:Value pairs joined by semicolons and the Mlfb with hidden options removed.
 * The text ends with the number from GetT1ANumber.
 */
using Cyravex.Text;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Text;
using Cyravex.Business.SelectionTool.Model.Network;
using System.Collections.ObjectModel;

namespace Cyravex.Business.SelectionTool.Services;

using Model;

public class DriveTrain(Network network, Article motorArticle, Article gearboxArticle, Device realDevice)
{
    /// <summary>
    /// Fixed list in motor-then-gearbox order.
    /// </summary>
    public IReadOnlyList<Article> Articles { get; } = new ReadOnlyCollection<Article>(new List<Article> { motorArticle, gearboxArticle });

    public string FilteredGearboxMlfb => FilterOptions(GearboxArticle.Mlfb);

    public string FilteredMotorMlfb => FilterOptions(MotorArticle.Mlfb);

    public Article GearboxArticle { get; } = gearboxArticle;

    /// <summary>
    /// C rows and E rows are merged into one dictionary, which is rebuilt on every read. A key
    /// present in both sets throws while the dictionary is built.
    /// </summary>
    public IReadOnlyDictionary<string, string> GearboxEcRows => GearboxArticle.GetCRows().Concat(GearboxArticle.GetERows()).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

    public string GearboxEcRowsText => MergeEcRows(GearboxEcRows);

    public Article MotorArticle { get; } = motorArticle;

    public IReadOnlyDictionary<string, string> MotorEcRows => MotorArticle.GetCRows().Concat(MotorArticle.GetERows()).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

    public string MotorEcRowsText => MergeEcRows(MotorEcRows);

    public Network Network { get; } = network;

    public Device RealDevice { get; } = realDevice;

    public string GetDriveTrainText(IProductService productService, IDriveTrainService driveTrainService, ITextProvider<string> textProvider)
    {
        var motorArticle = productService.GetArticleText(MotorArticle.Mlfb, textProvider.CurrentCulture);
        var gearboxArticle = productService.GetArticleText(GearboxArticle.Mlfb, textProvider.CurrentCulture);
        var text = new StringBuilder();

        text.AppendLine(motorArticle);

        if (!string.IsNullOrEmpty(MotorEcRowsText))
        {
            text.AppendLine(MotorEcRowsText);
        }

        text.AppendLine(FilteredMotorMlfb);
        text.AppendLine();
        text.AppendLine(gearboxArticle);

        if (!string.IsNullOrEmpty(GearboxEcRowsText))
        {
            text.AppendLine(GearboxEcRowsText);
        }

        text.AppendLine(FilteredGearboxMlfb);
        text.AppendLine();
        text.AppendLine(this.GetT1ANumber(driveTrainService, textProvider));

        return text.ToString();
    }

    public string GetT1ANumber(IDriveTrainService driveTrainService, ITextProvider<string> textProvider)
    {
        var mlfb = driveTrainService.GetContextContainerValue(this, DriveTrainContextContainerKey.Mlfb);

        if (!string.IsNullOrEmpty(mlfb))
        {
            return mlfb;
        }

        // If no value is stored, the localized not-yet-generated text is returned instead.
        return textProvider.GetText("OrderList.DriveTrain.T1ANotYetGenerated");
    }


    /// <summary>
    /// Option codes T01 to T04 are left out of both the row text and the Mlfb text.
    /// </summary>
    static readonly string[] EcRowsToHide = ["T01", "T02", "T03", "T04"];

    private static bool FilterOptions(KeyValuePair<string, string> ecRow)
    {
        return !EcRowsToHide.Contains(ecRow.Key);
    }

    /// <summary>
    /// Removes each "+Txx" occurrence. For example, "ABC+T01+X99" becomes "ABC+X99". A code without
    /// a leading plus is kept.
    /// </summary>
    private static string FilterOptions(string mlfb) => EcRowsToHide.Aggregate(mlfb, (str, option) => str.Replace($"+{option}", ""));

    private static string MergeEcRows(IReadOnlyDictionary<string, string> ecRows)
    {
        IEnumerable<string> list = ecRows.Where(FilterOptions).Select(kvp => $"{kvp.Key}:{kvp.Value}");

        return string.Join(";", list);
    }
}
