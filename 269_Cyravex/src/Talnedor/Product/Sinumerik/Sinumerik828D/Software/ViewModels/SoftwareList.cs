/*
 * Gives the 828D module a software list by forwarding the filter model, data provider and software
 * filters unchanged to SoftwareListBase; MasterViewModel reads its ValuesWithCount and Values.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.ViewModels
{
    internal class SoftwareList : SoftwareListBase
    {
        public SoftwareList(FilterSoftwareModel model,
            ISinumerikDataProvider provider, List<SoftwareFilter> softwareFilters)
            : base(model, provider, softwareFilters)
        {
        }
    }
}
