/*
 * Periphery record for the 828D that adds the count limits per application area and software
 * package.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Periphery
{
    internal class PeripheryData828D : PeripheryDataBase
    {
        /// <summary>
        /// Starts as an empty list, so a record without limits yields a maximum count of 0.
        /// </summary>
        public List<MaxCountData828D> McuMaxCounts { get; set; } = new List<MaxCountData828D>();
    }
}
