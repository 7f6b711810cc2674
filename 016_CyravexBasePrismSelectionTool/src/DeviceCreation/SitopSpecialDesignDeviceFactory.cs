/*
 * Subclass of SitopDeviceFactory that accepts articles only while a new device is being built; a
 * factory created to modify an existing device refuses every article.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation;

internal class SitopSpecialDesignDeviceFactory : SitopDeviceFactory
{
    private readonly bool _modifyExistingDevice;

    public SitopSpecialDesignDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, string deviceTypeId, bool modifyExistingDevice) : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, deviceTypeId, modifyExistingDevice)
    {
        _modifyExistingDevice = modifyExistingDevice;
    }

    public override bool CanAddArticle(string articleMlfb)
    {
        // The article identifier is ignored: the answer depends only on the flag given to the
        // constructor, which is also passed on to the base class.
        return !_modifyExistingDevice;
    }
}
