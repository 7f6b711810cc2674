/*
 * Positional immutable record that pairs an axis and order number with its auxiliary current
 * consumption.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.DomainServices.Interfaces.DomainClasses;

public sealed record MotorDataFor24vResult(
    string AxisId,
    AuxCurrentConsumption CurrentConsumption,
    string OrderNumber,
    bool IsSMI);
