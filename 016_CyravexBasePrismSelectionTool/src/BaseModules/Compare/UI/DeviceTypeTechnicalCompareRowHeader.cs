/*
 * A row header that holds one compare property key. Its display text is that key's id text in the
 * current culture, or the key itself when the lookup returns null. Reset clears the key.
 */
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.UI;

internal class DeviceTypeTechnicalCompareRowHeader
{
    public DeviceTypeTechnicalCompareRowHeader(string textId)
    {
        ComparePropertyKey = textId;
    }

    public string ComparePropertyKey { get; private set; }

    public void Reset()
    {
        ComparePropertyKey = null;
    }

    public override string ToString()
    {
        var localeAppComponent = ServiceLocator.Current.GetInstance<Base.Locale.ILocaleAppComponent>();
        return ServiceLocator.Current.GetInstance<IProductService>().GetIdText(ComparePropertyKey, localeAppComponent.CurrentCulture) ?? ComparePropertyKey;
    }
}
