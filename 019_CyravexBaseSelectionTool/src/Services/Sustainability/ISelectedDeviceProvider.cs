/*
 * Declares access to the current device, which may be null, and to the articles of that device.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public interface ISelectedDeviceProvider
{
    Device? GetCurrentDevice();
    IEnumerable<Article> GetArticlesOfCurrentDevice();
}
