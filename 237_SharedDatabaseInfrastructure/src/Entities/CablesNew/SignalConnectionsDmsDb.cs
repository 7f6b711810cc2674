/*
 * Selects a basic signal cable for each combination of encoder type, FreqConv order number and
 * short options, and connection type. It adds the cable's add articles, hint, maximum length,
 * extension cable and per-extension article.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class SignalConnectionsDmsDb
{
    public EncoderTypeDb EncoderType { get; set; }
    public string FreqConvOrderNumber { get; set; } = null!;
    public string? FreqConvShortOptions { get; set; }
    public SignalConnectionTypeDb ConnectionType { get; set; }
    public string BasicCable { get; set; } = null!;
    public string BasicCableAddArticles { get; set; } = null!;
    public string BasicCableHintMessage { get; set; } = null!;
    public bool HandleAs2Encoders { get; set; }
    /// <summary>
    /// Non-nullable here, unlike SignalConnectionsDb.MaxLength, so every row holds a number, which
    /// is 0 if never set.
    /// </summary>
    public double MaxLength { get; set; }
    public string ExtensionCable { get; set; } = null!;
    public string AddArticlePerExtension { get; set; } = null!;
}
