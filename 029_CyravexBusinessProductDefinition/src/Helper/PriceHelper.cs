/*
 * Reads, computes and edits the prices attached to delivery elements in a product definition
 * graph. Fixed prices are Price nodes on an element's outgoing edges. PriceOperationAssociation
 * edges from one element to others make that element's L and LN prices calculated: its base price
 * plus or minus each target's price. GetPricesForElement is the main read path, and the other
 * readers and the IPC methods build on it. The IPC methods normalize an MLFB, collect the option
 * values it selects, and add their scaled L prices to the group's scaled base price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.XGraph;
using Cyravex.Logging;

namespace Cyravex.Business.ProductDefinition.Helper
{
	/// <summary>
	/// Provides methods for auto generating prices for <see cref="DeliveryElement"/>s
	/// </summary>
	public static class PriceHelper
	{
		/// <summary>
		/// Creates a price, flags it as a delivery price and attaches it to the target element; a
		/// null currency is passed to the factory unchanged.
		/// </summary>
		public static Price AddPrice(
			IProductDefinitionGraph graph,
			DeliveryElement targetElement,
			long priceCents,
			PriceType priceType,
			string? currency = null)
		{
			var newPrice = ProductDefinitionFactory.CreatePrice(priceCents, priceType, currency);
			newPrice.Delivery = true;
			graph.AddPrice(targetElement, newPrice);
			return newPrice;
		}

		/// <summary>
		/// Allows at most one operation per price type between the same source and target, and
		/// throws PriceException on a duplicate. Once the edge exists, the source's price of that
		/// type is calculated from the target's price.
		/// </summary>
		public static void AddPriceOperation(
			IProductDefinitionGraph graph,
			DeliveryElement sourceElement, 
			DeliveryElement targetElement,
			PriceOperation priceOperation,
			PriceType priceType)
		{
			var containingPriceOperations = graph.GetEdges(sourceElement, targetElement).OfType<PriceOperationAssociation>();
			var priceTypeOp = containingPriceOperations.Where(op => op.PriceType == priceType);
			if (priceTypeOp.Any())
			{
				throw new PriceException("PriceOperationAssociation for price type already exists between elements!");
			}
			
			graph.AddPriceOperation(sourceElement, targetElement, priceOperation, priceType);
		}

		/// <summary>
		/// Returns the fixed base price untouched when no operation of this type exists. Otherwise
		/// it starts from the base cents (0 if there is none) and adds or subtracts each target's
		/// price of the same type. For example, base 1000, AddPrice on a 300 target and another
		/// operation on a 200 target gives 1100.
		/// </summary>
		private static Price? CalculatePriceUsingBasePrice(
			IProductDefinitionGraph graph, 
			IEnumerable<Price> prices,
			IEnumerable<PriceOperationAssociation> priceAssociations,
			PriceType priceType)
		{
			var basePrice = prices.FirstOrDefault(price => price.PriceType == priceType);
			if(!priceAssociations.Any(price => price.PriceType == priceType))
			{
				return basePrice;
			}
			var price = basePrice == null ? 0 : basePrice.PriceCents;
			foreach (var @operator in priceAssociations.Where(price => price.PriceType == priceType))
			{
				// Targets that are not delivery elements, and targets without a price of this
				// type, are skipped.
				if(@operator.Target is not DeliveryElement element)
				{ continue; }
				// Goes through GetPricesForElement, so a target's own operations are resolved
				// before its price is used.
				var elementprice = GetPricesForElement(graph, element).FirstOrDefault(price => price.PriceType == priceType);
				if (elementprice == null)
				{ continue; }
				// Every operation other than AddPrice subtracts.
				if (@operator.Operation == PriceOperation.AddPrice)
				{
					price += elementprice.PriceCents;
				} 
				else 
				{
					price -= elementprice.PriceCents;
				}
			}
			var currency = basePrice == null ? null : basePrice.Currency;
			return ProductDefinitionFactory.CreateCalculatedPrice(price, priceType, currency);
		}

		/// <summary>
		/// Only L and LN are calculated, and a type with neither a base price nor an operation
		/// yields null and is filtered out. Other fixed price types are therefore not returned by
		/// this path.
		/// </summary>
		private static IEnumerable<Price?> CalculatePrices(IProductDefinitionGraph graph, DeliveryElement targetElement)
		{
			var nodes = graph.GetNodesFromOutgoingEdges<Price>(targetElement);
			var calculatedL = CalculatePriceUsingBasePrice(graph, nodes, graph.GetOutgoingEdges(targetElement).OfType<PriceOperationAssociation>(), PriceType.L);
			var calculatedLn = CalculatePriceUsingBasePrice(graph, nodes, graph.GetOutgoingEdges(targetElement).OfType<PriceOperationAssociation>(), PriceType.LN);
			return (new List<Price?>{calculatedL, calculatedLn}).Where(element => element != null);
		}

		/// <summary>
		/// Targets are cast with as, so a target that is not a DeliveryElement appears as null in
		/// its tuple.
		/// </summary>
		public static IEnumerable<Tuple<DeliveryElement, PriceOperation>> GetAllPriceOperationsOfType(IProductDefinitionGraph graph,
			DeliveryElement sourceElement, PriceType priceType)
		{
			var priceOperations = 
				graph.GetOutgoingEdges(sourceElement).OfType<PriceOperationAssociation>()
					.Where(op => op.PriceType == priceType);
			return priceOperations.Select(priceOpEdge =>
				new Tuple<DeliveryElement, PriceOperation>(
					priceOpEdge.Target as DeliveryElement, priceOpEdge.Operation));
		}
		
		/// <summary>
		/// E is the current L price minus the truncated product of that price and the factor. For
		/// example, 1000 with factor 0.25 gives 1000 - 250 = 750. With the default factor of 1 used
		/// by GetPricesForElement, E is 0.
		/// </summary>
		public static Price GetEFromLPrice(Price lPrice, double ePriceFactor)
		{
			if (lPrice.PriceType != PriceType.L)
			{
				throw new PriceException("Need a price of type L to calculate the E price!");
			}
			
			return ProductDefinitionFactory.CreatePrice(lPrice.CurrentPriceCents - (long)(lPrice.CurrentPriceCents * ePriceFactor), PriceType.E, lPrice.Currency);
		}
		
		public static DeliveryElement GetElementForPrice(IProductDefinitionGraph graph, Price price)
		{
			// Returns the first delivery element with an edge to the price, or null if none.
			return graph.GetNodesFromIncomingEdges(price).OfType<DeliveryElement>().FirstOrDefault();
		}

		public static Price? GetFixedPriceForElement(IProductDefinitionGraph graph, DeliveryElement targetElement, PriceType priceType)
		{
			return GetFixedPricesForElement(graph, targetElement).FirstOrDefault(x => x.PriceType == priceType);
		}
		
		/// <summary>
		/// Only directly attached prices, with no operations applied and no derived E price.
		/// </summary>
		public static IEnumerable<Price> GetFixedPricesForElement(IProductDefinitionGraph graph, DeliveryElement targetElement)
		{
			return graph.GetNodesFromOutgoingEdges<Price>(targetElement);
		}

		/// <summary>
		/// Returns L divided by LN, e.g. 1200 and 1000 give 1.2.
		/// </summary>
		public static double GetL2LnFactor(decimal lPrice, decimal lnPrice)
		{
//			Division by 0 or something really close to it doesn't make sense.
			if (Math.Abs(lnPrice) < 0.001M)
			{
				return 0;
			}

			var l2Ln = lPrice / lnPrice;
			return (double)l2Ln;
		}

		public static Price? GetPriceForElement(IProductDefinitionGraph graph, DeliveryElement targetElement, PriceType priceType, double ePriceFactor = 1)
		{
			return GetPricesForElement(graph, targetElement, ePriceFactor).FirstOrDefault(p => p.PriceType == priceType);
		}
		
		/// <summary>
		/// When the element has any price operation, its fixed prices are replaced by the
		/// calculated L and LN set. An E price is then appended if an L price is present.
		/// </summary>
		public static IEnumerable<Price?> GetPricesForElement(IProductDefinitionGraph graph, DeliveryElement targetElement, double ePriceFactor = 1)
		{
			var prices =  graph.GetNodesFromOutgoingEdges<Price>(targetElement);
			if (graph.GetOutgoingEdges(targetElement).OfType<PriceOperationAssociation>().Any())
			{
				prices = CalculatePrices(graph, targetElement);
			}
			var lPrice = prices.FirstOrDefault(price => price.PriceType == PriceType.L);
			if (lPrice != null)
			{
				prices = prices.Concat(new List<Price?>{GetEFromLPrice(lPrice, ePriceFactor)});
			}
			return prices;
		}
		
		public static void RemoveAllPriceOperationsOfType(IProductDefinitionGraph graph, DeliveryElement sourceElement, PriceType type)
		{
			var operations = graph.GetOutgoingEdges(sourceElement)
				.OfType<PriceOperationAssociation>().Where(po => po.PriceType == type);
			graph.RemoveEdges(operations);
		}

		/// <summary>
		/// Only fixed prices are looked up; if none of this type exists, a new one is added with
		/// the default currency.
		/// </summary>
		public static Price? UpdatePriceForElement(IProductDefinitionGraph productDefinitionGraph, DeliveryElement persistentObject,
			PriceType priceType, int newPriceCents)
		{
			var price = GetFixedPricesForElement(productDefinitionGraph, persistentObject)
				.FirstOrDefault(price => price.PriceType == priceType);
			if (price != null)
			{
				if (price.IsCalculated)
				{
					throw new PriceException("Cannot updated calculated prices");
				}

				// Shifting both fields by the same difference keeps any gap between them. For
				// example, PriceCents 1000, CurrentPriceCents 900 and a new value of 1200 give a
				// difference of 200, leaving CurrentPriceCents at 1100.
				var priceDifference = (newPriceCents - price.PriceCents);
				price.PriceCents += priceDifference;
				price.CurrentPriceCents += priceDifference;
			}
			else
			{
				price = AddPrice(productDefinitionGraph, persistentObject, newPriceCents, priceType);
			}

			return price;
		}

		/// <summary>
		/// Changes the operation on an existing edge for this price type, or adds a new edge if
		/// there is none.
		/// </summary>
		public static void UpdatePriceOperation(IProductDefinitionGraph graph,
			DeliveryElement sourceElement, 
			DeliveryElement targetElement,
			PriceOperation priceOperation, 
			PriceType priceType)
		{
			var priceOpEdge = graph.GetEdges(sourceElement, targetElement).OfType<PriceOperationAssociation>().FirstOrDefault(op => op.PriceType == priceType);
			if (priceOpEdge == null)
			{
				AddPriceOperation(graph, sourceElement, targetElement, priceOperation, priceType);
			}
			else
			{
				priceOpEdge.Operation = priceOperation;				
			}
		}
		
		/// <summary>
		/// Like GetIpcBasePrice, except that option prices listed in optionPrices by option id
		/// replace the option's scaled L price.
		/// </summary>
		public static Price? GetIpcAdjustedPrice(IProductDefinitionGraphService graphService,
			IProductDefinitionGraph graph, PriceType priceType, Group ipcTypeGroup, string mlfb, double adjustmentFactor, 
	IDictionary<string, object> optionPrices)
		{
			mlfb = Ipc.IpcQueries.NormalizeMlfb(mlfb);
			var baseMlfb = Ipc.IpcHelper.GetBaseMlfb(graph, ipcTypeGroup);

			// no price calculation for invalid input
			if (string.IsNullOrEmpty(mlfb) || mlfb.Length < baseMlfb.Length)
			{
				GLog.Warning(nameof(PriceHelper), "Cannot compute price for invalid input MLFB {mlfb}", mlfb);
				return new Price(0, priceType);
			}

			var optionListValues = GetPriceOptionListValues(graphService, graph, ipcTypeGroup, mlfb);

			var totalOptionPriceInCents = GetTotalOptionsPriceInCents(graph, adjustmentFactor, optionPrices, optionListValues);
			
			var basePrice = GetPricesForElement(graph, ipcTypeGroup).FirstOrDefault(price => price.PriceType == priceType);
			// The base price is scaled and truncated; a missing base price counts as 0. Only
			// option totals are added on top.
			var priceCents = (long)(basePrice?.PriceCents * adjustmentFactor ?? 0) + totalOptionPriceInCents;
			
			return ProductDefinitionFactory.CreatePrice(priceCents, priceType, basePrice == null ? "" : basePrice.Currency);
		}

		/// <summary>
		/// For each option, an override price wins, then the option's scaled L price, then 0.
		/// </summary>
		private static long GetTotalOptionsPriceInCents(IProductDefinitionGraph graph, double adjustmentFactor,
			IDictionary<string, object>? optionPrices, List<OptionListValue> priceOptionListValues)
		{
			return priceOptionListValues.Sum(o =>
			{
				var adjustedOptionPrice = GetIpcOptionAdjustedPrice(graph, o, adjustmentFactor, optionPrices);
				var baseOptionPrice = GetIpcOptionBasePrice(graph, o, adjustmentFactor);
				return adjustedOptionPrice?.CurrentPriceCents ?? baseOptionPrice?.CurrentPriceCents ?? 0;
			});
		}

		/// <summary>
		/// Selected values of the group's configurable components come first. The values named by
		/// the Z options in the MLFB are appended after them.
		/// </summary>
		private static List<OptionListValue> GetPriceOptionListValues(IProductDefinitionGraphService graphService,
			IProductDefinitionGraph graph, Group ipcTypeGroup, string mlfb)
		{
			var priceComponents = Ipc.IpcHelper.GetConfigurableIpcComponents(graph, ipcTypeGroup).ToList();
			var optionListValues = graphService.GetSelectedOptionListValues(graph, priceComponents).ToList();
			var zOptionsString = Ipc.IpcZOptionsHelper.GetZOptionsString(mlfb);
			optionListValues.AddRange(Ipc.IpcHelper.GetInvolvedZOptionListValues(graphService, graph, zOptionsString, priceComponents));
			return optionListValues;
		}
		
		/// <summary>
		/// Sums the group's truncated, scaled base price and the scaled L prices of every option
		/// value the MLFB selects. The currency is the base price's currency, or empty when there
		/// is no base price.
		/// </summary>
		public static Price? GetIpcBasePrice(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph,
			PriceType priceType, Group ipcTypeGroup, string mlfb, double adjustmentFactor = 1)
		{
			mlfb = Ipc.IpcQueries.NormalizeMlfb(mlfb);
			var baseMlfb = Ipc.IpcHelper.GetBaseMlfb(graph, ipcTypeGroup);

			// no price calculation for invalid input
			if (string.IsNullOrEmpty(mlfb) || mlfb.Length < baseMlfb.Length)
			{
				GLog.Warning(nameof(PriceHelper), "Cannot compute price for invalid input MLFB {mlfb}", mlfb);
				return new Price(0, priceType);
			}

			var optionListValues = GetPriceOptionListValues(graphService, graph, ipcTypeGroup, mlfb);

			var totalOptionPriceInCents = optionListValues.Sum(option => GetIpcOptionBasePrice(graph, option, adjustmentFactor)?.CurrentPriceCents ?? 0);
			
			var basePrice = GetPricesForElement(graph, ipcTypeGroup).FirstOrDefault(price => price.PriceType == priceType);
			var priceCents = ((long?)(basePrice?.PriceCents * adjustmentFactor) ?? 0) + totalOptionPriceInCents;
			
			return ProductDefinitionFactory.CreatePrice(priceCents, priceType, basePrice == null ? "" : basePrice.Currency);
		}

		/// <summary>
		/// Returns null when the option has no L price. Otherwise it returns the option's current L
		/// price, which may be calculated, multiplied by the factor and truncated to cents.
		/// </summary>
		public static Price? GetIpcOptionBasePrice(IProductDefinitionGraph graph,
			OptionListValue option, double adjustmentFactor)
		{
			var lPrice = GetPricesForElement(graph, option).FirstOrDefault(x => x.PriceType == PriceType.L);
			if (null == lPrice)
			{
				return null;
			}

			return ProductDefinitionFactory.CreatePrice((long)(lPrice.CurrentPriceCents * adjustmentFactor),
				lPrice.PriceType, lPrice.Currency);
		}

		/// <summary>
		/// An override is used only when its id is present and the option also has an L price,
		/// which supplies the type and currency.
		/// </summary>
		public static Price? GetIpcOptionAdjustedPrice(IProductDefinitionGraph graph, OptionListValue option,
			double adjustmentFactor, IDictionary<string, object>? optionPrices)
		{
			if (optionPrices == null || !optionPrices.ContainsKey(option.Id))
			{
				return null;
			}

			var lPrice = GetIpcOptionBasePrice(graph, option, adjustmentFactor);
			if (null == lPrice)
			{
				return null;
			}

			// The override is read as a decimal amount and turned into truncated cents without the
			// adjustment factor, e.g. 12.345 becomes 1234.
			return ProductDefinitionFactory.CreatePrice((long)(Convert.ToDouble(optionPrices[option.Id]) * 100), lPrice.PriceType, lPrice.Currency);
		}
	}
}
