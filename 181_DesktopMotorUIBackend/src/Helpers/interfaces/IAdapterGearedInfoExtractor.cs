/*
 * Turns one TInput result into a single info string.
 */
namespace Desktop.Motor.UI.Backend.Helpers.interfaces
{
    public interface IAdapterGearedInfoExtractor<TInput>
    {
        string ExtractInfo(TInput result);
    }
}
