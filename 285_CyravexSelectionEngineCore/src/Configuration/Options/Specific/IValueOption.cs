// IValueOption<T>: an option that holds one value of its kind, which its view model shows and writes back (the common
// part of the string, number and price options; missing from the first commit).
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public interface IValueOption<T> : IConfigurationPart
    {
        T Value { get; set; }
    }
}
