/*
 * Answers questions about a basic device or a software article by looking it up by Mlfb in JSON
 * resources. Every public method goes through GetBasicDeviceItem or LoadSoftwarePrice, which load
 * the whole list from the loader on each call and take the first exact Mlfb match; the helper
 * keeps no state of its own. When nothing matches, numeric getters return 0, the two RAM-extension
 * Mlfb getters return empty text, and the other string getters return null. Methods that take an
 * IGenericJsonLoader use it in place of GenericJsonLoader.Static, so a caller can supply its own
 * source.
 */
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using GenericJsonLoader = Cyravex.Talnedor.Product.Sinumerik.Core.Persistence.GenericJsonLoader;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;

internal static class BasicDeviceTypeHelper
{
    /// <summary>
    /// Uses the supplied loader and returns null when the Mlfb is unknown.
    /// </summary>
    public static string GetTypeOfMcu(IGenericJsonLoader loader, string mcuMlfb)
    {
        var device = GetBasicDeviceItem(loader, mcuMlfb);

        return device?.Type;
    }

    /// <summary>
    /// Joins Type and Model without a separator: Type "X" and Model "Y" give "XY", and a null Model
    /// adds nothing, so only Type remains. Returns null when the device is unknown.
    /// </summary>
    public static string GetModelOfMcu(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);

        return device == null ? null : device.Type + device.Model;
    }

    /// <summary>
    /// Chooses the export default only for Variant.Export, and every other variant gets the
    /// standard CNC default. Both paths return null for an unknown PPU.
    /// </summary>
    public static string GetApplicableDefaultCncVariant(string selectedPpu, Variant variant)
    {
        return variant == Variant.Export 
            ? GetInitialCncExportSoftware(selectedPpu) 
            : GetInitialCncSoftware(selectedPpu);
    }
    
    private static string GetInitialCncSoftware(string selectedPpu)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, selectedPpu);
        return device?.CncSoftwareDefault;
    }

    private static string GetInitialCncExportSoftware(string selectedPpu)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, selectedPpu);
        return device?.CncSoftwareExportDefault;
    }
    

    public static int GetMaximumInterpolationAxesOfMcu(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);

        // The ?? 0 makes an unknown device look like one whose limit is zero, so callers cannot
        // tell the two apart from the result; the getters below behave the same way.
        return device?.MaximumInterpolationAxes ?? 0;
    }

    public static int GetMaximumPositioningAxesOfMcu(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);

        return device?.MaximumPositioningAxes ?? 0;
    }

    public static int GetMaximumPlcAuxiliaryAxesOfMcu(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);

        return device?.MaximumPlcAuxiliaryAxes ?? 0;
    }
    
    public static int GetMaximumMachiningChannelsOfMcu(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);

        return device?.MaximumMachiningChannels ?? 0;
    }

    public static int GetMaximumModeGroupsOfMcu(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);

        return device?.MaximumModeGroups ?? 0;
    }

    public static int GetMaximumAxesTotalOfMcu(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);

        return device?.MaximumAxesTotal ?? 0;
    }
    
    public static double GetCncRamStandard(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);
        return device?.CncRamStandard ?? 0;
    }
    
    public static double GetCncRamMax(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);
        return device?.CncRamMax ?? 0;
    }
    
    public static double GetCncRamExtensionSize(IGenericJsonLoader loader, string mcuMlfb)
    {
        var device = GetBasicDeviceItem(loader, mcuMlfb);
        return device?.CncRamExtensionSize ?? 0;
    }
    
    public static int GetCncRamExtensionMax(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);
        return device?.CncRamExtensionMax ?? 0;
    }

    public static double GetPlcRamStandard(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);
        return device?.PlcRamStandard ?? 0;
    }

    public static double GetPlcRamMax(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);
        return device?.PlcRamMax ?? 0;
    }
    
    public static double GetPlcRamExtensionSize(IGenericJsonLoader loader, string mcuMlfb)
    {
        var device = GetBasicDeviceItem(loader, mcuMlfb);
        return device?.PlcRamExtensionSize ?? 0;
    }
    
    public static int GetPlcRamExtensionMax(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);
        return device?.PlcRamExtensionMax ?? 0;
    }

    public static int GetMaxAxisMotionControlResources(IGenericJsonLoader loader, string mcuMlfb)
    {
        var device = GetBasicDeviceItem(loader, mcuMlfb);
        return device?.MaxAxisMotionControlResources ?? 0;
    }

    public static string GetCncRamExtensionMlfb(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);
        // Returns empty text rather than null for an unknown device, unlike GetTypeOfMcu and the
        // CNC default getters.
        return device?.CncRamExtensionMlfb ?? "";
    }

    public static string GetPlcRamExtensionMlfb(string mcuMlfb)
    {
        var device = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);
        return device?.PlcRamExtensionMlfb ?? "";
    }
    
    /// <summary>
    /// Loads the full device list on every call and compares Mlfb with ==, an exact, case-sensitive
    /// ordinal match; with duplicate Mlfb entries the first one in the resource wins.
    /// </summary>
    private static BasicDeviceItem GetBasicDeviceItem(IGenericJsonLoader loader, string mcuMlfb)
    {
        var devices = loader.LoadItems<BasicDeviceItem>("Cyravex.Tst.Product.Sinumerik.SinumerikOne.BasicDevice.BasicDevices.json");
        
        var device = devices.FirstOrDefault(bd => bd.Mlfb == mcuMlfb);
        return device;
    }
    
    /// <summary>
    /// Reads prices from a different resource than the device data, using SoftwareFilter entries
    /// keyed by the article Mlfb. An unknown article is priced 0.
    /// </summary>
    public static decimal GetPriceOfSoftware(string mlfb)
    {
        var softwarePrice = LoadSoftwarePrice(GenericJsonLoader.Static, mlfb);

        return softwarePrice?.Price ?? 0;
    }
    
    private static SoftwareFilter LoadSoftwarePrice(IGenericJsonLoader loader, string mlfb)
    {
        var softwareFilters = loader.LoadItems<SoftwareFilter>("Cyravex.Tst.Product.Sinumerik.SinumerikOne.SoftwareFilters.SoftwareFilters.json");

        return softwareFilters.FirstOrDefault(bd => bd.Mlfb == mlfb);
    }
}
