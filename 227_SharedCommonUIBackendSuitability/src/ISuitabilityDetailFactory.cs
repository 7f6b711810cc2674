/*
 * Defines the overloads callers use to build suitability details from text, integer or double
 * values. Some overloads also take a status, a unit or a separate limit tooltip. The description
 * comes first in every overload.
 */
namespace Shared.Common.UI.Backend.Suitability;

public interface ISuitabilityDetailFactory
{
    /// <summary>
    /// The only overload whose limit tooltip can differ from the limit text.
    /// </summary>
    SuitabilityDetail CreateDetail(string description, string actual, string limit, string limitTooltip, string unit, DetailStatus status);

    SuitabilityDetail CreateDetail(string description, int actual, int limit, DetailStatus status);

    SuitabilityDetail CreateDetail(string description, double actual, int limit, string unit, DetailStatus status);

    SuitabilityDetail CreateDetail(string description, string actual, string limit, string unit, DetailStatus status);

    SuitabilityDetail CreateDetail(string description, string actual, string unit, DetailStatus status);

    SuitabilityDetail CreateDetail(string description, DetailStatus status);

    SuitabilityDetail CreateDetail(string description);
}
