/*
 * Plain data holder that pairs an Mlfb string with a sequence of accessory strings. The empty
 * constructor sets neither, so both start out null and must be assigned before use.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Builder
{
    public class MainModule
    {
        #region Fields
        IEnumerable<string> accessories;
        #endregion

        #region Properties
        public IEnumerable<string> Accessories
        {
            get
            {
                return accessories;
            }
            set
            {
                // Stores the reference as given, with no copy and no null check.
                accessories = value;
            }
        }

        public string Mlfb { get; set; }
        #endregion

        #region Constructors
        public MainModule()
        {

        }
        #endregion
    }
}
