/*
 * Keeps promo codes in a JSON file under the shared content path, keyed by their Id. Reads go
 * through a lazily filled dictionary in _data. Each create, update or delete reloads the file,
 * changes that fresh copy, writes it back and then refreshes the cache. Loading and saving each
 * hold _lockObject and use ListOfPromoCodesConverter, so the file format matches in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.PromoCodes;
using Cyravex.SelectionTool.Platform.PromoCodes.Serialization;
using Cyravex.SelectionTool.Platform.Services.FeatureServiceJson;
using Cyravex.TstCloud.Business.Web.Services;

namespace Cyravex.SelectionTool.Platform.Services;

public class PromoCodeStorage : IPromoCodeStorage
{
    private readonly string _promoCodesFilePath;
    /// <summary>
    /// Cache for GetAllPromoCodes; it is null until the first successful read and is replaced
    /// wholesale by Refresh.
    /// </summary>
    private Dictionary<Guid, PromoCode>? _data;
    private readonly object _lockObject = new();
    
    public PromoCodeStorage(ITstWebConfiguration configuration)
    {
        // Path.Combine joins the configured path onto the shared content path; if the configured
        // path is rooted, it replaces the base entirely.
        _promoCodesFilePath = Path.Combine(configuration.SharedContentPath, configuration.PromoCodesFilePath);
    }
    public IEnumerable<PromoCode> GetAllPromoCodes()
    {
        // The cache stays null until a load succeeds, so a missing or unreadable file makes every
        // call throw. The dictionary's live Values view is returned; Refresh swaps in a new
        // dictionary rather than changing what was returned.
        _data ??= LoadPromoCodes();
        var result = _data?.Values;
        return result ?? Enumerable.Empty<PromoCode>();
    }

    public void CreateOrUpdatePromoCode(PromoCode promoCode)
    {
        var data = LoadPromoCodes();
        // TryAdd fails only when the Id already exists, and then the stored code is overwritten.
        // The change is made to the file's current content, not to the cache.
        if (!data.TryAdd(promoCode.Id, promoCode))
        {
            data[promoCode.Id] = promoCode;
        }
        SavePromoCodes(data);
    }

    public void DeletePromoCode(Guid promoCodeId)
    {
        var data = LoadPromoCodes();
        // An unknown Id throws before anything is written, leaving the file unchanged.
        if (!data.ContainsKey(promoCodeId))
        {
            throw new KeyNotFoundException("Promo code not found.");
        }
        
        data.Remove(promoCodeId);
        SavePromoCodes(data);
    }

    public void Refresh()
    {
        _data = LoadPromoCodes();
    }

    private Dictionary<Guid, PromoCode> LoadPromoCodes()
    {
        lock (_lockObject)
        {
            GLog.Warning(this, "PROMO CODES SERVICE => config-path: " + _promoCodesFilePath);

            if (string.IsNullOrEmpty(_promoCodesFilePath))
            {
                throw new FeatureServiceException("No promo codes file path set.");
            }

            // This check lies outside the try below, so FileNotFoundException reaches the caller
            // unwrapped.
            if (!System.IO.File.Exists(_promoCodesFilePath))
            {
                throw new FileNotFoundException("Promo codes file promo-codes.json does not exist.", _promoCodesFilePath);
            }

            var result = new Dictionary<Guid, PromoCode>();
            try
            {
                var fileText = System.IO.File.ReadAllText(_promoCodesFilePath);
                // An empty or whitespace-only file counts as no promo codes rather than as a
                // format error.
                if (string.IsNullOrWhiteSpace(fileText))
                {
                    return result;
                }

                JsonSerializerOptions options = new()
                {
                    Converters = { new ListOfPromoCodesConverter() }
                };
                foreach (var promoCode in JsonSerializer.Deserialize<List<PromoCode>>(fileText, options)!)
                {
                    // Add throws on a duplicate Id in the file; like any parse error, that is
                    // wrapped in a FeatureServiceException below.
                    result.Add(promoCode.Id, promoCode);
                }
            }
            catch (Exception ex)
            {
                var exception = new FeatureServiceException($"Could not load promo codes (file path: {_promoCodesFilePath})", ex);
                GLog.Error(this, exception);
                throw exception;
            }

            return result;
        }
    }

    private void SavePromoCodes(Dictionary<Guid, PromoCode> promoCodes)
    {
        lock (_lockObject)
        {
            JsonSerializerOptions options = new()
            {
                Converters = { new ListOfPromoCodesConverter() }
            };
            var fileText = JsonSerializer.Serialize(promoCodes.Values.ToList(), options);
            // WriteAllText replaces the whole file with the serialized list.
            System.IO.File.WriteAllText(_promoCodesFilePath, fileText);
        }

        GLog.Info(this, "Promo codes file promo-codes.json has changed.");
        // After the lock is released, the cache is rebuilt by reading the just-written file back,
        // so it reflects exactly what was saved.
        Refresh();
    }
}
