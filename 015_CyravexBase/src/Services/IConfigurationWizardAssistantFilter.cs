/*
 * Applies selection options as filter settings to a graph. One method returns a map from each
 * option to a business object. The other returns the business objects for the matching device
 * types.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.Model;
using Cyravex.XGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Services;

public interface IConfigurationWizardAssistantFilter
{
    Dictionary<SelectionOption, IBusinessObject> GetActiveOptionToFilterItemMap(IXGraph graph, IEnumerable<SelectionOption> filterSettings);

    IEnumerable<IBusinessObject> GetDeviceTypesByFilterItems(IXGraph graph, IEnumerable<SelectionOption> filterSettings);
}
