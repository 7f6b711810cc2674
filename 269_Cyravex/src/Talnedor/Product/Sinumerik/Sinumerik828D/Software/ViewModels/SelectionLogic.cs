/*
 * Declares one method that takes the 828D software filter model and a sequence of software items;
 * its body holds no statements, so calling it changes no state and returns nothing.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.Structure;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.ViewModels
{
    internal class SelectionLogic
    {
        public void SelectDefaultSoftwareArticles(FilterSoftwareModel828D model, IEnumerable<SoftwareItem> allSoftwareItems)
        {

        }
    }
}
