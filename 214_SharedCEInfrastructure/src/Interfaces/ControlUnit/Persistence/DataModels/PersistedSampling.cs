/*
 * Persisted sampling values. Each member's number equals the digit in its name; for example,
 * FourMs is 4.
 */
namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;

public enum PersistedSampling
{
    OneMs = 1,

    TwoMs = 2,

    FourMs = 4,

    EightMs = 8
}
