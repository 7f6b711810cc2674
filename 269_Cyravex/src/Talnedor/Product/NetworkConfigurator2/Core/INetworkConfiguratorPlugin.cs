/*
 * Declares what a network view plugin supplies: the graph elements to show, their X, Y and Z
 * positions, a color string and a view model per element. It also supplies filters that decide
 * which additions, removals and property changes concern it.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkConfigurator2.ViewModels;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Core
{
    public interface INetworkConfiguratorPlugin
    {
        /// <summary>
        /// Each selection call receives the current Selection and returns one, so the caller holds
        /// the state between calls.
        /// </summary>
        Selection AddToSelection(Selection current, IEnumerable<string> toAdd);
        Selection RemoveFromSelection(Selection current, IEnumerable<string> toRemove);
        Selection Select(Selection current, string toSelect);

        Selection ClearSelection(Selection current);

        IEnumerable<GraphElement> GetComponents();

        double GetX(GraphElement component);

        double GetY(GraphElement component);

        double GetZ(GraphElement component);

        NetworkComponentViewModel CreateViewModel(GraphElement component);
        bool IsRelevantAdd(GraphElement businessObject);
        bool IsRelevantRemove(GraphElement businessObject);

        bool IsRelevantChange(GraphElement businessObject, string propertyName);

        string GetColor(GraphElement element);
    }
}
