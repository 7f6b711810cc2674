/*
 * Supplies the list of 828D panels with their accessories by passing a fixed resource name to
 * GenericJsonLoader.LoadItems.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Panels.Data
{
    internal class PanelAccessoriesLoader
    {
        private const string ResourceName = "Cyravex.Tst.Product.Sinumerik.Sinumerik828D.Panels.Data.Panels.json";

        /// <summary>
        /// Nothing is cached here, so every call asks the loader again.
        /// </summary>
        public static IEnumerable<PanelWithAccessories> Load()
        {
            return GenericJsonLoader.LoadItems<PanelWithAccessories>(ResourceName);
        }
    }
}
