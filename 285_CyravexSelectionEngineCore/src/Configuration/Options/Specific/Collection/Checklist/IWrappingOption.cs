// IWrappingOption: an entry of an edited list that wraps the part it stands for (missing from the first commit; the
// block list's view model finds its entries so).
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist
{
    public interface IWrappingOption : IConfigurationPart
    {
        IConfigurationPart Target { get; }
    }
}
