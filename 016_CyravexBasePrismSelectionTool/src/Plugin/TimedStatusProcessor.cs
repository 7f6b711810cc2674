/*
 * Extends StatusProcessor with a timer that fires every 300 ms, starting 300 ms after
 * construction. On each tick it flushes the status extractor and forwards any non-empty result to
 * the violation receiver.
 */
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
	public class TimedStatusProcessor : StatusProcessor
	{
		private readonly IDispatcher _dispatcher;
		private readonly IViolationReceiver _violationReceiver;
		private readonly IStatusExtractor _statusExtractor;

		public TimedStatusProcessor(IViolationReceiver violationReceiver, IDispatcher dispatcher, IStatusExtractor statusExtractor, IPluginRepository pluginRepository, ISolutionGraph graph, TimeProvider timeProvider) : base(statusExtractor, pluginRepository, graph)
		{
			_violationReceiver = violationReceiver;
			_dispatcher = dispatcher;
			timeProvider.CreateTimer(Timer_Elapsed, null, TimeSpan.FromMilliseconds(300), TimeSpan.FromMilliseconds(300));
			
			_statusExtractor = statusExtractor;
		}

		/// <summary>
		/// Runs on the timer's thread. With a dispatcher, delivery goes through it; otherwise the
		/// receiver is called directly here. Violations go in a first call and conformities in a
		/// second, each with an empty first sequence and an empty opposite list.
		/// </summary>
		private void Timer_Elapsed(object? sender)
		{
			var result = _statusExtractor.Extract();
			if (!result.Violations.Any() && !result.Conformities.Any())
			{
				return;
			}

			if (_dispatcher != null)
			{
				_dispatcher.Run(() =>
				{
					_violationReceiver.UpdateRuleConstraintViolations(Enumerable.Empty<IIdentifiable<string>>(), result.Violations, new List<RuleConformity>());
					_violationReceiver.UpdateRuleConstraintViolations(Enumerable.Empty<IIdentifiable<string>>(), new List<RuleConstraintViolation>(), result.Conformities);
				});
			}
			else
			{
				_violationReceiver.UpdateRuleConstraintViolations(Enumerable.Empty<IIdentifiable<string>>(), result.Violations, new List<RuleConformity>());
				_violationReceiver.UpdateRuleConstraintViolations(Enumerable.Empty<IIdentifiable<string>>(), new List<RuleConstraintViolation>(), result.Conformities);
			}
		}
	}
}
