// WrappingOption: an entry of an edited list that wraps the part it stands for (missing from the first commit; the
// block list keeps its entries so).
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.ObjectWrapping
{
    public class WrappingOption : ConfigurationPart, IWrappingOption
    {
        public WrappingOption(IConfigurationPart target) : base(target?.TextId)
        {
            Target = target;
        }

        public IConfigurationPart Target { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Target?.Dispose();
            base.Dispose(disposing);
        }
    }
}
