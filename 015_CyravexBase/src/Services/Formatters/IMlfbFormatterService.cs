/*
 * A provider hands out the formatter, which maps one mlfb string to another string.
 */
namespace Cyravex.Base.Services.Formatters
{
    public interface IMlfbFormatterService
    {
        string Format(string mlfb);
    }

    public interface IMlfbFormatterProvider
    {
        IMlfbFormatterService Get();
    }
}
