/*
 * Keeps the built-in catalog plus any catalogs loaded from user storage, and routes lookups by
 * catalog file name. The built-in catalog is the first entry after either constructor or Reload,
 * and an unknown file name falls back to it. Queries without a file name go to the built-in
 * catalog only.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

public class VdmaCollection : IVdmaCollection
{
    private readonly IFileExchange _fileExchange;

    private readonly IVdmaLoader    _vdmaLoader;
    private readonly List<IVdma>    _vdmas = new();

    public VdmaCollection(IVdmaLoader vdmaLoader, IFileExchange fileExchange)
    {
        _vdmaLoader    = vdmaLoader;
        _fileExchange  = fileExchange;
        // Gets the built-in catalog from the loader, then fills the list through Reload.
        BuiltIn        = (SiemensVdma)vdmaLoader.LoadBuiltIn();
        Reload();
    }
    
    /// <summary>
    /// Holds only the given catalog; no user-storage files are read.
    /// </summary>
    public VdmaCollection(IVdma builtIn)
    {
        BuiltIn        = builtIn;
        _vdmas.Add(BuiltIn);
    }

    public IVdma BuiltIn { get; }

    public void Add(IVdma vdma)
    {
        _vdmas.Add(vdma);
    }

    public UseCase? GetUseCase(Group group, string dbFileName)
    {
        return GetVdma(dbFileName).GetUseCase(group);
    }

    public UseCase? GetUseCase(Group group)
    {
        return BuiltIn.GetUseCase(group);
    }

    public IEnumerable<UseCase> GetUseCases(string? mlfb, SubsystemType subsystemType)
    {
        return BuiltIn.GetBestMatchUseCases(mlfb, subsystemType);
    }

    public IVdma GetVdma(string dbFileName)
    {
        // A reserved name selects the built-in catalog without searching, and any name that isn't
        // found also returns it.
        if (dbFileName == "siemens")
            return BuiltIn;
        return _vdmas.FirstOrDefault(v => v.Info.DbFileName == dbFileName) ?? BuiltIn;
    }

    public VdmaInfo GetInfo(string dbFileName)
    {
        // Unlike GetVdma, an unknown name gives an empty VdmaInfo rather than the built-in
        // catalog's info.
        return _vdmas.FirstOrDefault(v => v.Info.DbFileName == dbFileName)?.Info ?? new VdmaInfo();
    }

    public bool HasUseCase(SubsystemType subsystemType, string mlfb)
    {
        // Uses exact part-number equality, without the wildcard stripping that IsUseCase does.
        return BuiltIn.UseCases.Any(u => u.MatchesSubsystemType(subsystemType) && u.PartNumber == mlfb);
    }

    /// <summary>
    /// Opens each file in turn and closes it before moving to the next. A file the loader cannot
    /// read gives null and is skipped.
    /// </summary>
    private static IEnumerable<IVdma> LoadThirdPartyVdmaCatalogEntries(IVdmaLoader vdmaLoader, IFileExchange fileExchange)
    {
        var paths = fileExchange.EnumerateFilesInUserStorage();
        foreach (var path in paths)
        {
            using var stream = File.OpenRead(path);
            var vdma = vdmaLoader.Load(stream);
            if (vdma is not null) yield return vdma;
        }
    }

    public string LocalizeText(string textKey, string dbFileName, System.Globalization.CultureInfo culture)
    {
        return GetVdma(dbFileName).LocalizeText(textKey, culture) ?? "";
    }

    public void Reload()
    {
        // Clears first so that repeated calls don't duplicate entries. The built-in catalog goes
        // back in ahead of the reloaded files.
        _vdmas.Clear();
        _vdmas.Add(BuiltIn);

        var vdmas = LoadThirdPartyVdmaCatalogEntries(_vdmaLoader, _fileExchange);
        _vdmas.AddRange(vdmas);
    }

    public IEnumerator<IVdma> GetEnumerator()
    {
        return _vdmas.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return _vdmas.GetEnumerator();
    }
}
