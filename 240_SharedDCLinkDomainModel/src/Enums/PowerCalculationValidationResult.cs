/*
 * Outcome codes of a DC link power calculation check; Ok is zero and so the default.
 */
namespace Shared.DCLink.DomainModel.Enums
{
    public enum PowerCalculationValidationResult
    {
        Ok,
        Irrelevant,
        ParaxialError,
        TotalError,
        TotalContError,
        TotalMaxError,
        TotalContAndMaxError
    }
}
