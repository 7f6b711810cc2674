/*
 * Factory for the info side of the DQ connection stub; it returns the same stub type as the
 * command factory.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Backend.DqConnectionProviderStubs
{
    public class DqConnectionInfoProviderFactoryStub : IDqConnectionInfoProviderFactory
    {
        public IDqConnectionInfoProvider Create(IAxis axis)
        {
            return new DqConnectionProviderStub(axis);
        }
    }
}
