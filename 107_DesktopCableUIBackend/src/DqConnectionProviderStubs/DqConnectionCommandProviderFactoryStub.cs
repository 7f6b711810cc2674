/*
 * Factory for the command side of the DQ connection stub; each Create call wraps the given axis in
 * a new DqConnectionProviderStub.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Backend.DqConnectionProviderStubs
{
    public class DqConnectionCommandProviderFactoryStub : IDqConnectionCommandProviderFactory
    {
        public IDqConnectionCommandProvider Create(IAxis axis)
        {
            return new DqConnectionProviderStub(axis);
        }
    }
}
