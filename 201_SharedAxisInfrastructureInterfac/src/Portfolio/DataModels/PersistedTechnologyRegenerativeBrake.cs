/*
 * Stored regenerative brake choice; Any is 0 and the default.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedTechnologyRegenerativeBrake
{
    Any,
    FeedbackMainSupply,
    DissipateBrakeResistor
}
