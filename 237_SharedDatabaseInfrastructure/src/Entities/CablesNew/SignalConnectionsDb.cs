/*
 * Selects the basic signal cable for a pairing of motor and FreqConv, identified by order numbers,
 * short options and connection type. It also carries the tail, extension, adapter and add-article
 * settings for that choice.
 */
using System.ComponentModel.DataAnnotations;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class SignalConnectionsDb
{
    /// <summary>
    /// Six properties carry [Key], so a row is identified by the combination of both order numbers,
    /// both short option strings, the connection type and the basic cable.
    /// </summary>
    [Key]
    public string MotorOrderNumber { get; set; } = null!;
    [Key]
    public string? MotorShortOptions { get; set; }
    [Key]
    public string FreqConvOrderNumber { get; set; } = null!;
    [Key]
    public string? FreqConvShortOptions { get; set; }
    [Key]
    public SignalConnectionTypeDb ConnectionType { get; set; }
    [Key]
    public string BasicCable { get; set; } = null!;
    /// <summary>
    /// The non-key values below describe how the chosen cable is handled; MaxLength and
    /// MotorCableTailLength are nullable, so an absent value is distinct from zero.
    /// </summary>
    public bool ShowCustomCableDisclaimer { get; set; }
    public bool HandleAs2Encoders { get; set; }
    public bool CableTailOnly { get; set; }

    public string? MotorShortOptionsExcluded { get; set; }
    public double? MotorCableTailLength { get; set; }
    public double? MaxLength { get; set; }
    public string? ExtensionCable { get; set; }
    public bool? AdapterCableOnly { get; set; }
    public string? AdapterCable { get; set; }
    public string? BasicCableAddArticles { get; set; }
    public string? AddArticlePerExtension { get; set; }
    public string BasicCableHintMessage { get; set; } = null!;
}
