/*
 * Loads and saves technical-data XML on thread-pool tasks so that derived storages can await file
 * input and output.
 */
using System.Xml.Linq;

namespace Cyravex.TechnicalValuesTransformer.Core.Storages;

internal abstract class BaseTechnicalStorage
{
    protected Task<XElement> LoadDataFromXml(string sourcePath)
    {
        return Task.Run(() => XElement.Load(sourcePath));
    }

    protected Task SaveDataToXml(XElement technicalDataAsXml, string targetPath)
    {
        return Task.Run(() => technicalDataAsXml.Save(targetPath));
    }
}
