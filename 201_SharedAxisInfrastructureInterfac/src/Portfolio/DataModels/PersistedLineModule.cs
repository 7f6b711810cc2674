/*
 * Stored line module types; Irrelevant is 0, the default value.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedLineModule
{
    Irrelevant,
    Active,
    Smart,
    Basic
}
