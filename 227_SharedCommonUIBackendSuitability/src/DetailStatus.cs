/*
 * Lists the states a suitability detail can show, with None as the default.
 */
namespace Shared.Common.UI.Backend.Suitability;

public enum DetailStatus
{
    None = 0, //Default
    Unknown = 1,
    Warning = 2,
    Error = 3,
    Ok = 4,
    Irrelevant = 5,
    Pending = 6
}
