/*
 * Event data that hands a plant configurator result to subscribers; the result is stored unchecked
 * at construction and read-only afterwards.
 */
using System;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation
{
    public class ResultCalculatedEventArgs : EventArgs
    {
        public PlantConfiguratorResult Result { get; private set; }

        public ResultCalculatedEventArgs(PlantConfiguratorResult result)
        {
            Result = result;
        }
    }
}
