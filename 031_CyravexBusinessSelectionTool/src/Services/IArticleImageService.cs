/*
 * Declares one query returning string triples about potential distribution for a slot on a device,
 * with the solution graph and product service passed in.
 */
using Cyravex.Business.SelectionTool.Model;
using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface IArticleImageService
    {
        IEnumerable<Tuple<string, string, string>> GetPotentialDistributionOnSlot(Slot slot, Device device,
                ISolutionGraph solutionGraph, IProductService productService);
    }
}
