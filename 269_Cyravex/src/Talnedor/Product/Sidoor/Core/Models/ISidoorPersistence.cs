/*
 * Stores the slots of a configuration: it returns the controller, motor and power supply slots,
 * puts an article into a slot together with its accessory mlfbs and selection values, removes the
 * article from a slot, and lists the accessories of a slot.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Models
{
    internal interface ISidoorPersistence
    {
        Slot GetController();
        Slot GetMotor();
        Slot GetPowerSupply();
        void AddOrUpdateArticle(string slotId, string mlfb, IEnumerable<string> accessoryMlfbs,
            IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> accessorySelection);
        void RemoveArticle(string slotId);
        IEnumerable<Accessory> GetAccessories(string slotId);
    }
}
