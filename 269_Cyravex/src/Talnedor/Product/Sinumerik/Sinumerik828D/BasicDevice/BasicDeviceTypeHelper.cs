/*
 * Answers lookups about 828D basic devices and CNC software. Device data comes from the
 * BasicDevices JSON through an IGenericJsonLoader, and software limits come from CNC software
 * filter entries matched by Mlfb. Each lookup reloads the full list, takes the first match, and
 * returns 0 or null when nothing matches. The three Max* methods build their own
 * CncSoftwareFilterLoader instead of taking one. GetApplicableCncSoftwareMlfb builds a filter
 * model and picks the first CncSoftwareList entry whose filter SoftwareType equals the model's.
 */
#nullable enable

using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.BasicDevice;

internal static class BasicDeviceTypeHelper
{
    public static List<BasicDeviceItem> GetBasicDevices(IGenericJsonLoader loader)
    {
        return loader.LoadItems<BasicDeviceItem>("Cyravex.Tst.Product.Sinumerik.Sinumerik828D.BasicDevice.BasicDevices.json");
    }

    public static int GetMaximumAmountAxesSpindlesGroups(string cncSoftwareMlfb, ICncSoftwareFilterLoader loader)
    {
        // If no filter entry has this Mlfb, ?. and ?? 0 yield 0, so an unknown Mlfb and a limit of
        // zero give the same result.
        return loader.LoadItems().ToList().FirstOrDefault(f => f.Mlfb == cncSoftwareMlfb)?.MaxAxes ?? 0;
    }

    public static int GetBaseMachiningChannels(string cncSoftwareMlfb, ICncSoftwareFilterLoader loader)
    {
        return loader.LoadItems().ToList().FirstOrDefault(f => f.Mlfb == cncSoftwareMlfb)?.BaseMachiningChannels ?? 0;
    }

    public static int GetBaseHandlingChannels(string cncSoftwareMlfb, ICncSoftwareFilterLoader loader)
    {
        return loader.LoadItems().ToList().FirstOrDefault(f => f.Mlfb == cncSoftwareMlfb)?.BaseHandlingChannels ?? 0;
    }

    public static int GetBaseModeGroups(string cncSoftwareMlfb, ICncSoftwareFilterLoader loader)
    {
        return loader.LoadItems().ToList().FirstOrDefault(f => f.Mlfb == cncSoftwareMlfb)?.BaseModeGroups ?? 0;
    }

    public static int GetBaseAxesCount(string cncSoftwareMlfb, ICncSoftwareFilterLoader loader)
    {
        return loader.LoadItems().ToList().FirstOrDefault(n => n.Mlfb == cncSoftwareMlfb)?.SoftwareAxesBasis ?? 0;
    }

    public static int GetMaxMachiningChannels(string cncSoftwareMlfb)
    {
        // Unlike the methods above, this one and the next two ignore any injected loader and
        // always read the 828D filter file through a new CncSoftwareFilterLoader.
        return new CncSoftwareFilterLoader().LoadItems().ToList().FirstOrDefault(f => f.Mlfb == cncSoftwareMlfb)
            ?.MaxMachiningChannels ?? 0;
    }

    public static int GetMaxHandlingChannels(string cncSoftwareMlfb)
    {
        return new CncSoftwareFilterLoader().LoadItems().ToList().FirstOrDefault(f => f.Mlfb == cncSoftwareMlfb)
            ?.MaxHandlingChannels ?? 0;
    }

    public static int GetMaxModeGroups(string cncSoftwareMlfb)
    {
        return new CncSoftwareFilterLoader().LoadItems().ToList().FirstOrDefault(f => f.Mlfb == cncSoftwareMlfb)
            ?.MaxModeGroups ?? 0;
    }

    public static string? GetTypeOfMcu(IGenericJsonLoader loader, string mcuMlfb)
    {
        return GetBasicDeviceItem(loader, mcuMlfb)?.Type;
    }

    public static string? GetModelOfMcu(string mcuMlfb)
    {
        // Uses the shared GenericJsonLoader.Static instance, since this overload takes no loader.
        var bd = GetBasicDeviceItem(GenericJsonLoader.Static, mcuMlfb);
        if (bd != null)
        {
            // Type and Model are concatenated with no separator; a null Model interpolates as
            // empty, so the result is just the Type.
            return $"{bd.Type}{bd.Model}";
        }

        return null;
    }

    private static BasicDeviceItem? GetBasicDeviceItem(IGenericJsonLoader loader, string mcuMlfb)
    {
        // Returns null when no entry has this Mlfb, and GetTypeOfMcu and GetModelOfMcu pass that
        // null on.
        return loader.LoadItems<BasicDeviceItem>("Cyravex.Tst.Product.Sinumerik.Sinumerik828D.BasicDevice.BasicDevices.json").FirstOrDefault(bd => bd.Mlfb == mcuMlfb);
    }

    public static string? GetApplicableCncSoftwareMlfb(
        string selectedPpu,
        Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data.ISinumerik828DDataProvider dataProvider,
        Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model.ApplicationArea applicationArea,
        Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model.SoftwarePackage softwarePackage,
        ICncSoftwareFilterLoader loader)
    {
        var filters = loader.LoadItems().ToList();
        // The selected PPU goes in through the constructor, while area and package are set
        // afterwards; the model's SoftwareType is then compared below.
        var filterModel = new FilterSoftwareModel828D(selectedPpu)
        {
            ApplicationArea = applicationArea,
            SoftwarePackage = softwarePackage
        };

        // For each candidate, finds its filter entry by Mlfb and keeps the first whose
        // SoftwareType equals the model's. This is the same rule CncSoftwareMasterViewModel uses
        // to enable items; a candidate with no filter entry compares against null.
        var cncSoftwareItem = new CncSoftwareList(filterModel, dataProvider, filters)
            .Values.ToList().FirstOrDefault(i => filterModel.SoftwareType == filters.FirstOrDefault(x => x.Mlfb == i.Mlfb)?.SoftwareType);

        // Null when no candidate passes the SoftwareType check.
        return cncSoftwareItem?.Mlfb;
    }
}
