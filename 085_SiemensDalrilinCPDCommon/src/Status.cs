/*
 * Outcome severity with explicit values, from None 0 up to Error 3.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum Status
    {
        None = 0,
        Success = 1,
        Warning = 2,
        Error = 3
    }
}
