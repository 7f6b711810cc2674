/*
 * Warns about each motor starter in a device that needs a fan but has none, and can correct a
 * violation by adding a fan accessory. A starter needs a fan when its SumCurrent500V reaches the
 * limit for the device's TemperatureMax, looked up per starter kind in two fixed tables. It
 * already has a fan when its article includes one or a Fan accessory is attached. Correct finds
 * the module to fit by reading the first involved object, which OnDeviceSelected sets to the
 * starter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
	public class BaseMotorstarterNeedsFanRule : PureBaseDeviceRule, IRuleConstraintViolationCorrection
	{
		#region Fields

		/// <summary>
		/// Maps a device TemperatureMax to the current in amperes at or above which a direct
		/// starter needs a fan; for example, 40 maps to 6.
		/// </summary>
		private static readonly IDictionary<int, double> DirectStarterFanDerating = new Dictionary<int, double> {{35, 9}, {40, 6}, {45, 4.5}, {50, 3}, {55, 2}, {60, 1}};
		/// <summary>
		/// Reverse starters use the same scheme. At 60 the limit is 0, so every reverse starter
		/// needs a fan there.
		/// </summary>
		private static readonly IDictionary<int, double> ReverseStarterFanDerating = new Dictionary<int, double> {{25, 9}, {30, 7}, {35, 5}, {40, 4}, {45, 3}, {50, 2}, {55, 1}, {60, 0}};
		#endregion
		public BaseMotorstarterNeedsFanRule()
		{
			RuleType = "Warning";
		}

		/// <summary>
		/// Returns false with no change when the first involved object is not a Module. Otherwise
		/// it adds the fixed fan article to that module in the globally resolved graph and returns
		/// true.
		/// </summary>
		public bool Correct(RuleConstraintViolation violation)
		{
			if (violation == null)
				throw new Exception("violation is null");

			ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
			var motorStarterModule = violation.InvolvedObjects.FirstOrDefault() as Module;
			if (motorStarterModule == null)
				return false;

			Accessory fan = SolutionFactory.CreateAccessory("3RW4928-8VB00");

			solutionGraph.AddAccessory(motorStarterModule, fan);
			return true;
		}

		protected override void OnDeviceSelected(Device device)
		{
			if (null == device)
				return;

			var motorStarterNeedsFan = MotorstartersNeedsFan(SolutionGraph, device).ToList();
			if (!motorStarterNeedsFan.Any())
				return;

			foreach (var starter in motorStarterNeedsFan)
			{
				ValueWithUnit sumCurrent500V = SumCurrent500V(starter);
				// The reported maximum is the article's catalog SumCurrent500V value, while the
				// fan decision uses the derating tables.
				ValueWithUnit maxSumCurrent500V = ProductService.GetArticlePropertyValue(starter.Mlfb, "SumCurrent500V");
				ConstraintViolations.Add(new RuleConstraintViolation
				{
					Object = device,
					Rule = this,
					InvolvedObjects = new object[]
					{
						starter,
						sumCurrent500V.AsDisplayValue(),
						maxSumCurrent500V.AsDisplayValue(),
					}
				});
			}
		}
		
		#region private methods

		/// <summary>
		/// Throws a RuleException when the property is missing or not an integer.
		/// </summary>
		private int TemperatureMax(Device ofDevice)
		{
			var temperatureMaxString = ofDevice["TemperatureMax"] as string;
			if (string.IsNullOrEmpty(temperatureMaxString) || !int.TryParse(temperatureMaxString, out int temperatureMax))
				throw new RuleException(this, "TemperatureMax property is not set on device " + ofDevice.Name + ".");

			return temperatureMax;
		}

		/// <summary>
		/// Temperatures that are not keys, and groups other than the two starter kinds, give 0 A;
		/// for example, DirectStarter at 42 gives 0.
		/// </summary>
		private static double MaxSumCurrent500V(string forArticleGroup, int deviceTemperatureMax)
		{
			switch (forArticleGroup)
			{
				case "DirectStarter":
					if (!DirectStarterFanDerating.ContainsKey(deviceTemperatureMax))
						return 0;
					return DirectStarterFanDerating[deviceTemperatureMax];
				case "ReverseStarter":
					if (!ReverseStarterFanDerating.ContainsKey(deviceTemperatureMax))
						return 0;
					return ReverseStarterFanDerating[deviceTemperatureMax];
				default:
					return 0;
			}
		}

		/// <summary>
		/// An empty or missing module value counts as 0 A; otherwise the string is turned into an
		/// ampere value.
		/// </summary>
		private ValueWithUnit SumCurrent500V(Module ofModule)
		{
			var sumCurrentString = ofModule["SumCurrent500V"] as string;
			if (string.IsNullOrEmpty(sumCurrentString))
				return ValueWithUnit.Create(0, Unit.Ampere);

			return ValueWithUnit.Create(sumCurrentString, Unit.Ampere);
		}

		private IEnumerable<Module> MotorstartersNeedsFan(ISolutionGraph deviceGraph, Device device)
		{
			// IsFanNeeded runs before HasAlreadyFan, so TemperatureMax is read, and may throw, for
			// every motor starter.
			return device.GetArticlesAllWithOrderOnly<Module>(deviceGraph)
				.Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "MotorStarter"))
				.Where(motorStarterModule => IsFanNeeded(motorStarterModule, device, ProductService) && !HasAlreadyFan(motorStarterModule, deviceGraph));
		}

		private bool IsFanAlreadyPlugged(Module intoMotorStarterModule, ISolutionGraph solutionGraph)
		{
			return solutionGraph.GetAccessories(intoMotorStarterModule).Any(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "Fan"));
		}

		private bool IsFanNeeded(Module forModule, Device inDevice, IProductService productService)
		{
			bool isDirectStarter = productService.IsMemberOfArticleGroup(forModule.Mlfb, "DirectStarter");
			bool isReverseStarter = productService.IsMemberOfArticleGroup(forModule.Mlfb, "ReverseStarter");
			int temperatureMax = TemperatureMax(inDevice);

			ValueWithUnit sumCurrent500V = SumCurrent500V(forModule);
			// A module in neither starter group keeps the 0 A limit, so any non-negative sum
			// counts as needing a fan. A module in both groups uses the reverse table, which is
			// assigned last.
			ValueWithUnit maxSumCurrentAt500vAndConfiguredTempMax = ValueWithUnit.Create(0, Unit.Ampere);
			if (isDirectStarter)
				maxSumCurrentAt500vAndConfiguredTempMax = ValueWithUnit.Create(MaxSumCurrent500V("DirectStarter", temperatureMax), Unit.Ampere);
			if (isReverseStarter)
				maxSumCurrentAt500vAndConfiguredTempMax = ValueWithUnit.Create(MaxSumCurrent500V("ReverseStarter", temperatureMax), Unit.Ampere);
			
			// Example: a direct starter with SumCurrent500V "7" in a device at 40 gives 7 A >= 6
			// A, so it needs a fan; "5" would not.
			return sumCurrent500V >= maxSumCurrentAt500vAndConfiguredTempMax;
		}

		private bool HasAlreadyFan(Module motorStarterModule, ISolutionGraph solutionGraph)
		{
			bool fanIsIncludedForArticleInModule = Et200SpHelper.IsFanAlreadyIncludedForArticle(ProductService, motorStarterModule.Mlfb);
			bool fanIsPlugged = IsFanAlreadyPlugged(motorStarterModule, solutionGraph);

			return fanIsIncludedForArticleInModule || fanIsPlugged;
		}
		#endregion
	}

}
