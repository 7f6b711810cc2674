using System.Collections.Generic;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Helpers;
using DcLink = Shared.DCLink.Infrastructure.Adapter.Interfaces.IReadOnlyDCLink;

namespace Desktop.DCLink.Infrastructure.Factories;

/// <summary>
/// Collects from the project what the arrangement of a DC link needs: the item inputs of its devices, its data and its size limits.
/// </summary>
public interface IArrangementInputCollector
{
    IEnumerable<ArrangementItemInput> GetItemInputs(DcLink? dcLink);

    DataForDcLink GetDataForDcLink(string dcLinkId);

    Shared.Common.DomainModel.Commons.ProductDimensions GetLimits(DcLink? dcLink);
}
