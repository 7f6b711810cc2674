namespace Shared.Database.Infrastructure.Entities.System;

/// <summary>
/// One allowed or restricted pairing between a motor series and a converter series, optionally
/// narrowed by power, shaft height or frame size.
/// </summary>
public class MotorFreqConvCombinationDb : IAutoGenerateId
{
    public int Id { get; set; }

    /// <summary>
    /// Motor series (Id) for that the restriction should take effect
    /// </summary>
    public int MotorSeriesId { get; set; }

    /// <summary>
    /// Rated motor power (kW) for that the restriction should take effect
    /// (<see langword="null"/> means apply to all)
    /// </summary>
    public double? MotorRatedPower { get; set; }

    /// <summary>
    /// Motor shaft height (mm) for that the restriction should take effect
    /// (<see langword="null"/> means apply to all)
    /// </summary>
    public double? MotorShaftHeight { get; set; }

    /// <summary>
    /// Converter series (Id) for that the restriction should take effect
    /// </summary>
    public int FreqConvSeriesId { get; set; }

    /// <summary>
    /// Rated converter power (kW) for that the restriction should take effect
    /// (<see langword="null"/> means apply to all)
    /// </summary>
    public double? FreqConvRatedPower { get; set; }

    /// <summary>
    /// Converter frame sizes for that the restriction should take effect
    /// (<see langword="null"/> or empty string means apply to all)
    /// </summary>
    public string? FreqConvFrameSize { get; set; }
}
