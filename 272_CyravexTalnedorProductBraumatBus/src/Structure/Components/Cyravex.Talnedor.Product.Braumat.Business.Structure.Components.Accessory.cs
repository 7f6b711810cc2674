/*
 * Read-only view of an AccessoryModel that reads Count and Mlfb from the model on each access, so
 * the values follow later changes to it.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Components
{
	public class Accessory
    {
        private readonly AccessoryModel _accessoryModel;

        public Accessory( AccessoryModel accessoryModel )
        {
            _accessoryModel = accessoryModel;
        }
        public int Count => this._accessoryModel.Count;
        public string Mlfb => this._accessoryModel.Mlfb;
    }
}
