/*
 * Checks that the plugin's managed assemblies, their chosen satellite resource assemblies and one
 * native DLL pass a DllVerificator check, and refuses to continue otherwise. VerifyDependencies
 * builds both lists from the two Get methods and passes them to a verifier built around the
 * assembly that declares CpdDesktopPlugin. Debug builds skip the check entirely. On failure a WPF
 * error box is shown and then a SecurityException is thrown.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Ui.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Reflection;

namespace Siemens.Dalrilin.CPD.Product;

public static class CpdDependenciesVerificationHelper
{
    const bool m_IsAssemblyVerificationDisabled = false;

    /// <summary>
    /// Returns normally only in a debug build or when the verifier accepts both lists. Otherwise it
    /// blocks on the dialog and then throws.
    /// </summary>
    public static void VerifyDependencies()
    {
        if (Utility.IsDebug)
        {
            CPDLogger.Info("Skipping dll verification because of DEBUG build");
            return;
        }

        var assembliesToCheck = GetAssembliesToCheck();
        var nativeDllsToCheck = GetNativeDllsToCheck();

        var currentDomainAssembly = typeof(CpdDesktopPlugin).Assembly;
        var dllVerificator = new DllVerificator(currentDomainAssembly);
        if (!dllVerificator.Verify(assembliesToCheck, nativeDllsToCheck))
        {
            CPDLogger.Warn("Dlls not verified");
            // MessageBox.Show is modal, so the exception below is raised only after the user
            // closes the box with OK.
            MessageBox.Show("Verification of CPD-plugin assembly not possible." + Environment.NewLine
                + Environment.NewLine + "Please contact Service and Support for more information:"
                + Environment.NewLine + "- Technical support URL Link: https://support.example"
                + Environment.NewLine + "-Support request URL Link: https://support.example/my/ww/en/requests",
                "Internal error",
                MessageBoxButton.OK,
                MessageBoxImage.Error);
            // Throwing instead of returning a flag makes the failure stop the caller unless it
            // catches SecurityException.
            throw new System.Security.SecurityException("Dlls not verified");
        }

        CPDLogger.Info("CPD Dlls verfied");
    }


    /// <summary>
    /// Reaches each assembly through a type it defines, so building the array loads all of them.
    /// Seven satellite assemblies are added for each of commonAssembly and staripAssembly.
    /// </summary>
    public static IReadOnlyList<Assembly> GetAssembliesToCheck()
    {
        var commonAssembly = typeof(Utility).Assembly;
        var controlsAssembly = typeof(HeaderedPage).Assembly;
        var staripAssembly = typeof(STS_3RW.Model.Load).Assembly;

        // GetSatelliteAssembly throws if no resource assembly exists for a culture, so a missing
        // language fails here before verification runs. Chinese is "zh" for commonAssembly but
        // "zh-CHS" for staripAssembly.
        return new[]
        {
            commonAssembly,
            typeof(CpdPluginBase).Assembly,
            typeof(Siemens.Dalrilin.CPD.SLD.ViewModels.SingleLineDiagramIecViewModel).Assembly,
            typeof(Siemens.Dalrilin.CurveDataLib.Common.CurveData).Assembly,
            typeof(Siemens.Dalrilin.CableDimensioning.Calculation.CableDimensioningController).Assembly,
            typeof(Siemens.Dalrilin.CPD.ControlPanelDesignerIcons.ContactorIcon).Assembly,
            typeof(Siemens.Dalrilin.CPD.DeviceSelection.IecBaseDOlFilter).Assembly,
            typeof(Siemens.Dalrilin.CPD.CpdAssistant.ViewModel.CpdAssistantViewModel).Assembly,
            controlsAssembly,
            typeof(Siemens.Dalrilin.PmdDataLib.Common.PmdValue).Assembly,
            typeof(Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdInterface).Assembly,
            typeof(Siemens.CPD.LineSideDevices.ILineSideDeviceProvider).Assembly,
            typeof(global::Sts.Engine.StsEngine).Assembly,
            staripAssembly,
            commonAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("de")),
            commonAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("en")),
            commonAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("es")),
            commonAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("fr")),
            commonAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("it")),
            commonAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("ru")),
            commonAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("zh")),
            staripAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("de")),
            staripAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("en")),
            staripAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("es")),
            staripAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("fr")),
            staripAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("it")),
            staripAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("ru")),
            staripAssembly.GetSatelliteAssembly(new System.Globalization.CultureInfo("zh-CHS"))
        };
    }

    /// <summary>
    /// Native DLLs are named by file name only, without a path, and DllVerificator locates them.
    /// </summary>
    public static IReadOnlyList<string> GetNativeDllsToCheck()
    {
        // filenames only
        return new[] { "Sts.Thermal.dll" };
    }
}
