/*
 * Links one pair of application area and software package to its software groupings.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.Structure
{
    internal class ModelSoftwareGroupings
    {
        public ApplicationArea ApplicationArea { get; set; }

        public SoftwarePackage SoftwarePackage { get; set; }

        /// <summary>
        /// Starts as an empty list, so a pair without groupings has an empty collection rather than
        /// null.
        /// </summary>
        public List<SoftwareGrouping> Groupings { get; set; } = new List<SoftwareGrouping>();
    }
}
