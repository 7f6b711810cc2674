using System;
using System.Collections.Generic;

namespace Cyravex.Business.ProductDefinition.GraphComparison;

/// <summary>
/// DeliveryFileComparisonResult class with FileName and Result comparison results. It is used to compare two graph files.
/// </summary>
public class DeliveryFileComparisonResult
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public DeliveryFileComparisonResult(string fileName, DateTime creationDate, Dictionary<string, IEnumerable<GraphElementComparisonResult>> productTypeComparisonResults)
    {
        // Values are set only here; the private setters leave the object unchanged after
        // construction.
        FileName = fileName;
        CreationDate = creationDate;
        // The dictionary is stored as given, so later changes by the caller show up through this
        // property.
        ProductTypeComparisonResultList = productTypeComparisonResults;
    }
    /// <summary>
    /// The date the file was created.
    /// </summary>
    public DateTime CreationDate { get; private set; }

    /// <summary>
    /// The name of the file.
    /// </summary>
    public string FileName { get; private set; }

    /// <summary>
    /// The comparison results for each product type.
    /// </summary>
    public Dictionary<string,IEnumerable<GraphElementComparisonResult>> ProductTypeComparisonResultList { get; private set; }
}
