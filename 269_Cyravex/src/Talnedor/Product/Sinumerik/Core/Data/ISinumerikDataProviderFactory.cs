/*
 * Creates data providers. One method picks a provider by device type identifier and returns the
 * shared base interface. Four typed methods return the family-specific interfaces for One, 828D,
 * 808 and Mc, which callers use when they need family-specific members.
 */
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data
{
    internal interface ISinumerikDataProviderFactory
    {
        ISinumerikDataProvider CreateSinumerikDataProvider(string deviceTypeId);
        ISinumerikOneDataProvider CreateSinumerikOneDataProvider();
        ISinumerik828DDataProvider CreateSinumerik828DDataProvider();
        ISinumerik808DataProvider CreateSinumerik808DataProvider();
        ISinumerikMcDataProvider CreateSinumerikMcDataProvider();
    }
}
