using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Calculators
{
    /// <summary>
    /// Calculates the DC 24Volt of motion controllers
    /// </summary>
    public class Sinumerik808DAdvancedDc24VoltCalculator : IDc24VoltCalculator
    {
        private readonly IProductService _productService;

        public Sinumerik808DAdvancedDc24VoltCalculator(IProductService productService)
        {
            _productService = productService;
        }

        #region Properties

        /// <summary>
        /// Returns true if the currents of the calculator are defined by the user, else false.
        /// </summary>
        public bool AreCurrentsDefinedByUser => false;

        /// <summary>
        /// Returns a value indicating whether this instance supports the detailed calculation.
        /// </summary>
        public bool SupportsDetailedCalculation(Device device)
        {
            return false;
        }

        public string DeviceType => "Sinumerik808DAdvanced";

        #endregion

        #region IDc24VoltCalculator

        /// <summary>
        /// Gets the articles which need a separate infeed (2L)
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="device">The device.</param>
        /// <returns>
        /// All articles which have to be connected with a separate infeed
        /// </returns>
        public IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device)
        {
            yield break; // not possible for this calculator
        }

        public IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(ISolutionGraph solutionGraph, Device device)
        {
            yield break; // not possible for this calculator
        }

        /// <summary>
        /// Gets the current consumption of the network interface in ampere.
        /// This is the sum of the current consumption of itself and all further connected articles to this interface.
        /// For motion controller this is always the whole 1L current consumption
        /// </summary>
        /// <param name="solutionGraph">The solution graph which has to be checked.</param>
        /// <param name="networkInterface">The network interface which is part of this device.</param>
        /// <returns>
        /// Returns the current consumption for the given solution graph and network interface.
        /// </returns>
        public double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // The network interface's owning article is what consumes; no connected children are
            // added.
            var parent = solutionGraph.GetParent<Article>(networkInterface);

            return GetCurrentConsumption1L(parent);
        }

        /// <summary>
        /// Gets the current consumption of the 1L network interface in ampere.
        /// This is the sum of the current consumption of itself and all further connected articles to this interface.
        /// </summary>
        /// <param name="solutionGraph">The solution graph which has to be checked.</param>
        /// <param name="networkInterface">The network interface which is part of this device.</param>
        /// <returns>
        /// Returns the 1L current consumption for the given solution graph and network interface.
        /// </returns>
        public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            throw new NotImplementedException(); // not needed for motion controller
        }

        /// <summary>
        /// Gets the 2L current consumption of the network interface in ampere.
        /// This is the sum of the current consumption of itself and all further connected articles to this interface.
        /// </summary>
        /// <param name="solutionGraph">The solution graph which has to be checked.</param>
        /// <param name="networkInterface">The network interface which is part of this device.</param>
        /// <returns>
        /// Returns the 2L current consumption for the given solution graph and network interface.
        /// </returns>
        public double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            throw new NotImplementedException(); // not needed for motion controller
        }

        /// <summary>
        /// Gets the current consumption of the article in ampere.
        /// This is the sum of the current consumption of itself and all further connected articles to this interface.
        /// </summary>
        /// <param name="solutionGraph">The solution graph which has to be checked.</param>
        /// <param name="articleInSegment">The article which also is a part of the solution graph.</param>
        /// <returns>
        /// Returns the current consumption for the given solution graph and network interface.
        /// </returns>
        public double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            // Takes the article's own current only. The graph is not traversed because nothing
            // feeds through this controller.
            return GetCurrentConsumption1L(articleInSegment);
        }

        /// <summary>
        /// Gets the current consumption of the article in ampere.
        /// This is the sum of the current consumption of itself and all further connected network interfaces and articles.
        /// </summary>
        /// <param name="article">The article which also is a part of the solution graph.</param>
        /// <returns>
        /// Returns the current consumption for the given solution graph and article.
        /// </returns>
        public double GetCurrentConsumption1L(Article article)
        {
            // 1L total equals own consumption, since the controller supplies no children.
            return GetCurrentConsumptionOwn(article);
        }

        /// <summary>
        /// Gets the current consumption of the article in ampere. This is the current consumption without children.
        /// </summary>
        /// <param name="article">The article from which the current consumption is needed.</param>
        /// <returns>
        /// Returns the own current consumption for the given article.
        /// </returns>
        public double GetCurrentConsumptionOwn(Article article)
        {
            // Reads the article's catalogue current in ampere. Own and maximum consumption use the
            // same property, so they are equal.
            return _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumtion").AsUnit(Unit.Ampere).AsDouble();
        }

        /// <summary>
        /// Gets the maximum 1L current consumption of the network interface in ampere.
        /// This is the sum of the current consumption of itself and all further connected articles to this interface.
        /// </summary>
        /// <param name="solutionGraph">The solution graph which has to be checked.</param>
        /// <param name="networkInterface">The network interface which is part of this device.</param>
        /// <returns>
        /// Returns the current consumption for the given solution graph and network interface.
        /// </returns>
        public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            var parent = solutionGraph.GetParent<Article>(networkInterface);

            // The maximum is again the owner article's own value, for the same reason as
            // GetCurrentConsumption.
            return GetCurrentConsumptionMax1L(parent, solutionGraph);
        }

        /// <summary>
        /// Gets the maximum 1L current consumption of the article in ampere.
        /// This is the sum of the current consumption of itself and all further connected network interfaces and articles.
        /// </summary>
        /// <param name="article">The article which also is a part of the solution graph.</param>
        /// <param name="solutionGraph">The solution graph which has to be checked.</param>
        /// <returns>
        /// Returns the maximum 1L current consumption for the given solution graph and article.
        /// </returns>
        public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
        {
            return GetCurrentConsumptionOwnMax(article);
        }

        /// <summary>
        /// Gets the maximum 2L current consumption of the article in ampere.
        /// This is the sum of the current consumption of itself and all further connected network interfaces and articles.
        /// </summary>
        /// <param name="article">The article which also is a part of the solution graph.</param>
        /// <param name="solutionGraph">The solution graph which has to be checked.</param>
        /// <returns>
        /// Returns the maximum 2L current consumption for the given solution graph and article.
        /// </returns>
        public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph)
        {
            // The 2L maximum comes from a separate catalogue property, even though CanHaveInfeed2L
            // is false.
            return _productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent2LMax")
                .AsUnit(Unit.Ampere)
                .AsDouble();
        }

        /// <summary>
        /// Gets the maximum own 1L current consumption of the article.
        /// This is the maximum of the current consumption of itself without all further connected articles.
        /// </summary>
        /// <param name="article">The article which needs to be checked.</param>
        /// <returns>
        /// Returns the maximum own current consumption for the given article.
        /// </returns>
        public double GetCurrentConsumptionOwnMax(Article article)
        {
            return _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumtion").AsUnit(Unit.Ampere).AsDouble();
        }

        /// <summary>
        /// Gets the 1L load current of the article in ampere.
        /// This is the current which the device can provide to its child devices.
        /// </summary>
        /// <param name="graph">The solution graph which is valid for this article.</param>
        /// <param name="article">The article which is part of the solution graph and from which the load current is needed.</param>
        /// <returns>
        /// Returns the load current for the given solution graph and article.
        /// </returns>
        public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
        {
            // Provides no load current to others, which is consistent with having no power supply.
            return 0;
        }

        /// <summary>
        /// Gets the 2L load current of the article in ampere.
        /// This is the current which the device can provide to its child devices.
        /// </summary>
        /// <param name="graph">The solution graph which is valid for this article.</param>
        /// <param name="article">The article which is part of the solution graph and from which the load current is needed.</param>
        /// <returns>
        /// Returns the load current for the given solution graph and article.
        /// </returns>
        public double GetLoadCurrent2L(ISolutionGraph graph, Article article)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the load current of the article in ampere.
        /// This is the current which the device can provide to its child devices.
        /// </summary>
        /// <param name="graph">The solution graph which is valid for this article.</param>
        /// <param name="article">The article which is part of the solution graph and from which the load current is needed.</param>
        /// <returns>
        /// Returns the load current for the given solution graph and article.
        /// </returns>
        public double GetLoadCurrent(ISolutionGraph graph, Article article)
        {
            return 0;
        }

        /// <summary>
        /// Returns true if the power supply has another supply voltage than 24 volt
        /// Always return false because the motion controller doesn't have a PSU.
        /// </summary>
        /// <param name="article">The article to be tested.</param>
        /// <returns>
        /// True or false, depends on the article.
        /// It always return false because the motion controller doesn't have a PSU.
        /// </returns>
        public bool HasOtherSupplyVoltage(Article article)
        {
            return false;
        }

        /// <summary>
        /// Determines whether the device with the given data is valid.
        /// This might lead to a warning notification!
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>
        /// Returns if the device with the assigned data is valid.
        /// </returns>
        public bool IsDataValid(Device device)
        {
            /*no further checks possible*/
            return true;
        }

        /// <summary>
        /// Determines whether the given article is supplied by power supply with 1L.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="article">The article to be examined.</param>
        /// <returns>
        /// <c>true</c> if the given article is supplied by power supply with 1L; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            // because motion controller has PP connectors as well as 24volt terminal
            return true;
        }

        /// <summary>
        /// Determines whether the given article is supplied by power supply with 2L.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="article">The article to be examined.</param>
        /// <returns>
        /// <c>true</c> if the given article is supplied by power supply with 2L; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
        {
            // not relevant at motion controller
            return false;
        }

        /// <summary>
        /// Determines whether the given article is a power supply module for 1L.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="article">The article to be examined.</param>
        /// <returns>
        /// <c>true</c> if the given article is a power supply module for 1L; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            // not relevant at motion controller
            return false;
        }

        /// <summary>
        /// Determines whether the given article is a power supply module for 2L.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="article">The article to be examined.</param>
        /// <returns>
        /// <c>true</c> if the given article is a power supply module for 2L; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article)
        {
            // not relevant at motion controller
            return false;
        }

        /// <summary>
        /// Determines whether the given article needs a network interface for 1L.
        /// This calculator uses GetCurrentConsumption1L > 0 as criterion.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="article">The article to be examined.</param>
        /// <returns>
        /// <c>true</c> if the given article needs a network interface for 1L; otherwise, <c>false</c>.
        /// </returns>
        public bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            // A 1L interface is needed only when the catalogue lists a positive current. Zero or
            // missing current needs none.
            return GetCurrentConsumption1L(article) > 0;
        }

        /// <summary>
        /// Sets the 1L load current of the given article
        /// </summary>
        /// <param name="article">The article to be updated.</param>
        /// <param name="value">The new load current value</param>
        public void SetLoadCurrent1L(Article article, double value)
        {
        }

        /// <summary>
        /// Sets the 2L load current of the given article.
        /// </summary>
        /// <param name="article">The article to be updated.</param>
        /// <param name="value">The new load current value</param>
        /// <exception cref="System.NotImplementedException">Not implemented for this type of device</exception>
        public void SetLoadCurrent2L(Article article, double value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the load current of the given article.
        /// </summary>
        /// <param name="article">The article to be updated.</param>
        /// <param name="value">The new load current value</param>
        public void SetLoadCurrent(Article article, double value)
        {
            // not relevant to motion controller
        }

        /// <summary>
        /// Determines whether this calculator is the calculator for the specified device.
        /// </summary>
        /// <param name="device">The device for which the calculator should be checked.</param>
        /// <returns>
        /// <c>true</c> if this calculator is the calculator for the specified device; otherwise, <c>false</c>.
        /// </returns>
        public bool IsCalculatorFor(Device device)
        {
            // Selected by exact device type id, so this must match the rules'
            // "Sinumerik808DAdvanced".
            return device.DeviceTypeId == DeviceType;
        }

        #endregion

        /// <summary>
        /// No 2L infeed or 2L load current exists for this controller.
        /// </summary>
        public bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article) => false;

        public bool CanHaveLoadCurrent2L(ISolutionGraph solutionGraph, Article article) => false;

        /// <summary>
        /// Only relevant for articles where there are redundant network interfaces
        /// This is not the case for motion controllers
        /// </summary>
        /// <param name="solutionGraph">active solution graph to be used for calculation</param>
        /// <param name="device">device, not used here</param>
        /// <returns>Empty enumerator</returns>
        public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
        {
            yield break;
        }
    }
}
