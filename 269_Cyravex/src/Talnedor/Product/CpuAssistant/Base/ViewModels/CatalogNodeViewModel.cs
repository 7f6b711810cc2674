/*
 * Wraps a catalog node for display, copying its name and id once at construction and working out
 * the status color on every read by running the supplied load-status visitor over the node.
 */
using Cyravex.Business.SelectionTool.Model.Catalog;
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Catalog;
using StatusColor = Cyravex.Talnedor.Product.CpuAssistant.Core.Catalog.StatusColor;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels
{
    internal class CatalogNodeViewModel
    {
        public ICatalogNode CatalogNode;
        private readonly ICatalogVisitor<LoadStatus> _loadStatusVisitor;

        public string Name { get; set; }

        public string Id { get; set; }

        public StatusColor State
        {
            // Not cached, so each access walks the node again and the color follows the current
            // loads.
            get { return CatalogNode.Visit(_loadStatusVisitor).Color; }
        }

        public CatalogNodeViewModel(ICatalogNode catalogNode, ICatalogVisitor<LoadStatus> loadStatusVisitor)
        {
            CatalogNode = catalogNode;
            _loadStatusVisitor = loadStatusVisitor;
            // Name and Id are copies, so later changes to the node's name or id are not reflected
            // here.
            Name = catalogNode.Name;
            Id = CatalogNode.Id;
        }

        public override string ToString()
        {
            return "Name: " + Name + "  ;  Id: " + Id;
        }
    }
}
