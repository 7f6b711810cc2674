// Written from its caller (183 SumStateViewModel: the status icon of the device that a plug-in screen shows).
using Cyravex.ServiceLocation;

namespace Cyravex.Plugin.UI;

/// <summary>
///   The status that the host's status service holds for one device, as the status icon shows it.
/// </summary>
[PublicAPI]
public class StatusIconInfo
{
    private StatusIconInfo(string? deviceId, IReadOnlyList<StatusMessage> messages)
    {
        DeviceId = deviceId;
        Messages = messages;
        Status = messages.Count == 0 ? Status.Ok : ToStatus(messages.MaxBy(m => Severity(m.ResultType))!.ResultType);
    }

    public string? DeviceId { get; }

    public IReadOnlyList<StatusMessage> Messages { get; }

    /// <summary>
    ///   The most severe status among the device's messages; Ok when it has none.
    /// </summary>
    public Status Status { get; }

    /// <summary>
    ///   Reads the device's messages from the host's <see cref="IStatusCalculationService" />.
    /// </summary>
    public static StatusIconInfo For(string? deviceId)
    {
        var statusCalculationService = ServiceLocator.Current.GetInstance<IStatusCalculationService>();
        var messages = deviceId == null
            ? new List<StatusMessage>()
            : statusCalculationService.GetMessages(deviceId).ToList();
        return new StatusIconInfo(deviceId, messages);
    }

    /// <summary>
    ///   Ranks the result types: the larger, the more severe.
    /// </summary>
    private static int Severity(CalculationResultType resultType) => resultType switch
    {
        CalculationResultType.Ok or CalculationResultType.None => 0,
        CalculationResultType.Info => 1,
        CalculationResultType.Unknown or CalculationResultType.Inconclusive => 2,
        CalculationResultType.Pending => 3,
        CalculationResultType.Warning => 4,
        CalculationResultType.UnobtrusiveError or CalculationResultType.Error => 5,
        _ => 6
    };

    private static Status ToStatus(CalculationResultType resultType) => resultType switch
    {
        CalculationResultType.Ok or CalculationResultType.None => Status.Ok,
        CalculationResultType.Info => Status.Info,
        CalculationResultType.Unknown => Status.Unknown,
        CalculationResultType.Inconclusive => Status.Inconclusive,
        CalculationResultType.Pending => Status.Pending,
        CalculationResultType.Warning => Status.Warning,
        CalculationResultType.CalculationError => Status.CalculationError,
        _ => Status.Error
    };
}
