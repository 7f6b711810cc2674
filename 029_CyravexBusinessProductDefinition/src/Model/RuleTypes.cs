/*
 * Lists four rule kinds; Error comes first, so it is the default value.
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum RuleTypes
{
    Error,
    Info,
    Warning,
    Auto
}
