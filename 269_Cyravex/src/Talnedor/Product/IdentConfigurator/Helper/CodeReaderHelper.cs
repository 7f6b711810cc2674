using Cyravex.Graph;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Helper;

internal static class CodeReaderHelper
{
    /// <summary>
    /// Returns the selected stationary reader mlfb if one is selected, otherwise the selected mobile reader. Returns null if neither is selected.
    /// </summary>
    public static string GetSelectedMobileOrStationaryReader(IGraph model)
    {
        var stationaryReaderMlfb = GetSelectedStationaryReader(model);

        return stationaryReaderMlfb ?? GetSelectedMobileReader(model);
    }

    /// <summary>
    /// Returns the selected mobile reader mlfb if one is selected, otherwise null
    /// </summary>
    public static string GetSelectedMobileReader(IGraph model)
    {
        var mobileReaderMlfbOption = CodeReaderStructureHelper.GetMobileReaderMlfbOption(model);

        if (mobileReaderMlfbOption.Visible && mobileReaderMlfbOption.HasValue)
            return mobileReaderMlfbOption.Value;

        return null;
    }

    /// <summary>
    /// Returns the selected stationary reader mlfb if one is selected, otherwise null
    /// </summary>
    public static string GetSelectedStationaryReader(IGraph model)
    {
        var stationaryReaderMlfbOption = CodeReaderStructureHelper.GetStationaryReaderMlfbOption(model);
        // A stationary reader counts only while the camera and lens page is visible, so a value
        // left on a hidden page is ignored.
        var cameraAndLens = UserSelectionStructureHelper.GetPage(model, "CameraAndLensPage");

        if (cameraAndLens.Visible && stationaryReaderMlfbOption.Visible && stationaryReaderMlfbOption.HasValue)
            return stationaryReaderMlfbOption.Value;

        return null;
    }

    /// <summary>
    /// Evaluates whether the relative option is checked and visible
    /// </summary>
    public static bool IsChecked(UserSelectionConfiguratorOptionalBool option)
    {
        // An invisible option counts as unchecked even if it holds true, so hidden tasks never
        // block or allow a camera.
        return option.Visible && option.ValueIsEqualTo(true);
    }

    /// <summary>
    /// MV420 may be offered only when none of pattern, text or code identification is checked; with
    /// all three unchecked it is allowed.
    /// </summary>
    public static bool IsMv420Allowed(IGraph model)
    {
        var identifyPattern = IsChecked(CodeReaderStructureHelper.GetIdentifyPatternOption(model));
        var identifyText = IsChecked(CodeReaderStructureHelper.GetIdentifyTextOption(model));
        var identifyCode = IsChecked(CodeReaderStructureHelper.GetIdentifyCodeOption(model));

        return !identifyPattern && !identifyText && !identifyCode;
    }

    /// <summary>
    /// MV500 needs the same three tasks unchecked and additionally a stationary reader, DMC or
    /// barcode; for example only barcode checked gives true, barcode plus text gives false.
    /// </summary>
    public static bool IsMv500Allowed(IGraph model)
    {
        var identifyPattern = IsChecked(CodeReaderStructureHelper.GetIdentifyPatternOption(model));
        var identifyText = IsChecked(CodeReaderStructureHelper.GetIdentifyTextOption(model));
        var identifyCode = IsChecked(CodeReaderStructureHelper.GetIdentifyCodeOption(model));
        var stationaryReader = GetSelectedStationaryReader(model) != null;
        var identifyDmc = IsChecked(CodeReaderStructureHelper.GetIdentifyDmcOption(model));
        var identifyBarcode = IsChecked(CodeReaderStructureHelper.GetIdentifyBarcodeOption(model));

        return !identifyPattern && !identifyText && !identifyCode && (stationaryReader || identifyDmc || identifyBarcode);
    }
}
