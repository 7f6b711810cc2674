/*
 * Sets the MotionControlKinPlus option on an accessory type graph for a device, an MLFB string and
 * its accessory groups.
 */
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper
{    
    public interface IKinPlusFilter
    {
        void SetMotionControlKinPlus(IProductDefinitionGraph accessoryTypeGraph, Device device, string mlfb, IEnumerable<Group> accessoryGroupArray);
    }
}
