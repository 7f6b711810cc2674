/*
 * Rewrites the delivery-mode character of each optional MLFB, at the model level and in every
 * area, so that it matches the model's delivery mode; it does nothing for NoHardware. Every mode
 * other than Download is treated as DVD.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Corrections;

internal static class DeliveryModeMlfbCorrection
{
    private const char DownloadChar = 'D';
    private const char DvdChar = 'Y';
    /// <summary>
    /// Zero-based position of the delivery character; in "6DL5210-1FX28-2YB0" it is the 'Y'. An
    /// entry shorter than 16 characters makes the indexer throw.
    /// </summary>
    private const int ReplacementIndex = 15;

    public static void Apply(BraumatModel model)
    {
        if (model.DeliveryMode == DeliveryMode.NoHardware) return;

        ConvertMlfbs(model.DeliveryMode, model.SoftwareModel.SelectedOptionalMlfbs);

        foreach (var area in model.Areas) ConvertMlfbs(model.DeliveryMode, area.SoftwareModel.SelectedOptionalMlfbs);
    }

    private static void ConvertMlfbs(DeliveryMode mode, List<string> mlfbs)
    {
        var replacementChar = mode == DeliveryMode.Download ? DownloadChar : DvdChar;
        var searchChar = mode == DeliveryMode.Download ? DvdChar : DownloadChar;

        // The loop runs over a copy because the list itself is changed inside it. Each converted
        // entry is removed and appended, so converted entries move to the end of the list.
        foreach (var mlfb in mlfbs.ToList())
        {
            // Entries that already carry the target character, or any other character, are left as
            // they are.
            if (mlfb[ReplacementIndex] != searchChar)
                continue;

            mlfbs.Remove(mlfb);
            mlfbs.Add(Replace(mlfb, replacementChar, ReplacementIndex));
        }
    }

    private static string Replace(string mlfb, char deliveryModeChar, int index)
    {
        var stringBuilder = new StringBuilder(mlfb);
        stringBuilder[index] = deliveryModeChar;

        return stringBuilder.ToString();
    }
}
