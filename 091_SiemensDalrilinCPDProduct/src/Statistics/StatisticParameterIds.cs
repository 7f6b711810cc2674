namespace Siemens.Dalrilin.CPD.Product.Statistics;

/// <summary>
/// Key names used in statistics parameters. The values are the strings sent to the backend, so
/// renaming a field changes nothing but changing a value changes the recorded data.
/// </summary>
public static class StatisticParameterIds
{
    /// <summary>
    /// Id of the list of accessories.
    /// </summary>
    public static readonly string Accessories = nameof(Accessories);

    /// <summary>
    /// Id of the accessory type.
    /// </summary>
    public static readonly string AccessoryType = nameof(AccessoryType);

    /// <summary>
    /// Id of the list of calculated articles.
    /// </summary>
    public static readonly string Articles = nameof(Articles);

    /// <summary>
    /// Id of the feeder.
    /// </summary>
    public static readonly string Feeder = nameof(Feeder);

    /// <summary>
    /// Id of the infeed.
    /// </summary>
    public static readonly string Infeed = nameof(Infeed);

    /// <summary>
    /// Id of the main switch.
    /// </summary>
    public static readonly string MainSwitch = nameof(MainSwitch);

    /// <summary>
    /// Id of the electrical load.
    /// </summary>
    public static readonly string Load = nameof(Load);

    /// <summary>
    /// Id of the number of feeders.
    /// </summary>
    public static readonly string NumberOfFeeders = "NumOfFeeders";

    /// <summary>
    /// Id of the result of something.
    /// </summary>
    public static readonly string Result = nameof(Result);

    /// <summary>
    /// Id of the source of something.
    /// </summary>
    public static readonly string Source = nameof(Source);

    /// <summary>
    /// Id of the standard.
    /// </summary>
    public static readonly string Standard = nameof(Standard);

    /// <summary>
    /// Id of the loadgroup protector.
    /// </summary>
    public static readonly string LoadgroupProtector = nameof(LoadgroupProtector);

    /// <summary>
    /// Id of the frequency converter.
    /// </summary>
    public static readonly string FrequencyConverter = nameof(FrequencyConverter);
    
    /// <summary>
    /// Id of the action executed in CPD Assistant.
    /// </summary>
    public static readonly string Action = nameof(Action);
}
