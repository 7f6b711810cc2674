/*
 * Sets the motion interpreter option on an accessory type graph from a device and its accessory
 * groups.
 */
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper
{
    public interface IMotionInterpreterFilter
    {
        void SetMotionInterpreterOption(IProductDefinitionGraph accessoryTypeGraph, Device device, IEnumerable<Group> accessoryGroups);
    }
}
