/*
 * Collects rule conformities and constraint violations submitted from any thread and, when
 * drained, merges them so the newest status for each rule, object and involved-object combination
 * wins. UpdateRuleConstraintViolations wraps each submission in a StatusUpdate stamped with a
 * rising counter and adds it to a bag under a lock. Extract swaps that bag for an empty one under
 * the same lock and replays the taken updates in counter order through ExtractDistinctUpdates.
 * Because both steps share the lock, each update is returned by the first Extract call after it
 * was added and by no later one.
 */
using System.Collections.Concurrent;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
	public class StatusExtractor : IStatusExtractor
	{
		/// <summary>
		/// Result of one Extract call; with nothing queued both sequences are empty lists.
		/// </summary>
		public sealed class UpdateResult
		{
			public UpdateResult(IEnumerable<RuleConformity> conformities, IEnumerable<RuleConstraintViolation> violations)
			{
				Conformities = conformities;
				Violations = violations;
			}

			public IEnumerable<RuleConformity> Conformities { get; }

			public IEnumerable<RuleConstraintViolation> Violations { get; }
		}

		/// <summary>
		/// One submission: the constructor copies both sequences into lists, so later changes to
		/// the caller's collections do not reach the queue.
		/// </summary>
		private sealed class StatusUpdate
		{
			private static long _versionCounter;

			public StatusUpdate(IEnumerable<RuleConstraintViolation> violations, IEnumerable<RuleConformity> conformities)
			{
				Violations = violations.ToList();
				Conformities = conformities.ToList();
				// The static counter is shared by all instances and Interlocked keeps values
				// unique across threads, restoring construction order that the unordered
				// ConcurrentBag loses.
				Counter = Interlocked.Increment(ref _versionCounter);
			}

			public IReadOnlyList<RuleConformity> Conformities { get; }

			public long Counter { get; }

			public IReadOnlyList<RuleConstraintViolation> Violations { get; }
		}

		/// <summary>
		/// Not readonly because SwapUpdates replaces the whole bag.
		/// </summary>
		private ConcurrentBag<StatusUpdate> _updates = new();

		private readonly object _updatesLock = new();

		/// <summary>
		/// Example: update 5 holds violation V for rule R on object O and update 6 holds conformity
		/// C for R on O, both without involved objects; replaying 5 then 6 adds V, then C removes
		/// it, leaving C alone. With the counters reversed, V displaces C and V is left alone,
		/// provided C's rule type is not Pending.
		/// </summary>
		private static UpdateResult ExtractDistinctUpdates(IEnumerable<StatusUpdate> updates)
		{
			var sortedUpdates = updates.OrderBy(x => x.Counter).ToList();

			var violations = new List<RuleConstraintViolation>();
			var conformities = new List<RuleConformity>();

			foreach (var update in sortedUpdates)
			{
				// An update's conformities are applied before its violations, so when one update
				// holds both for the same key, the violation stays and the conformity is dropped
				// unless its rule type is Pending.
				foreach (var conformity in update.Conformities)
				{
					var existingViolation = FindMatchingViolation(conformity, violations);
					if (existingViolation != null)
					{
						violations.Remove(existingViolation);
					}

					conformities.Add(conformity);

					// The conformity was just appended, so this search returns an earlier match if
					// there is one, otherwise the new conformity itself, which the inequality
					// check then skips. An earlier match with a different rule type is kept
					// alongside.
					var existingConformity = FindMatchingConformity(conformity, conformities);
					if (existingConformity != null
						&& conformity.Rule.RuleType == existingConformity.Rule.RuleType
						&& conformity != existingConformity)
					{
						conformities.Remove(existingConformity);
					}
				}

				foreach (var violation in update.Violations)
				{
					var existingViolation = FindMatchingViolation(violation, violations);
					if (existingViolation != null)
					{
						violations.Remove(existingViolation);
					}

					violations.Add(violation);

					// A violation displaces the matching conformity, except one with rule type
					// Pending, which stays next to it.
					var existingConformity = FindMatchingConformity(violation, conformities);
					if (existingConformity != null
					    && existingConformity.Rule.RuleType != "Pending")
					{
						conformities.Remove(existingConformity);
					}
				}
			}

			return new UpdateResult(conformities, violations);
		}

		/// <summary>
		/// All four finders share one matching rule: equal rule name, same object, then involved
		/// objects either both null or equal element by element in order. One null and one non-null
		/// never match. The first match in list order is returned.
		/// </summary>
		private static RuleConformity? FindMatchingConformity(RuleConstraintViolation search, List<RuleConformity> conformities)
		{
			foreach (var conformity in conformities)
			{
				if (search.Rule.Name != conformity.Rule.Name)
				{
					continue;
				}

				if (!ReferenceEquals(search.Object, conformity.Object))
				{
					continue;
				}

				if (search.InvolvedObjects == null && conformity.InvolvedObjects == null)
				{
					return conformity;
				}

				if (search.InvolvedObjects == null || conformity.InvolvedObjects == null)
				{
					continue;
				}

				var searchInvolved = search.InvolvedObjects.Cast<object>();
				var update = conformity.InvolvedObjects.Cast<object>();

				if (searchInvolved.SequenceEqual(update))
				{
					return conformity;
				}
			}

			return null;
		}

		private static RuleConformity? FindMatchingConformity(RuleConformity search, List<RuleConformity> conformities)
		{
			foreach (var conformity in conformities)
			{
				if (search.Rule.Name != conformity.Rule.Name)
				{
					continue;
				}

				if (!ReferenceEquals(search.Object, conformity.Object))
				{
					continue;
				}

				if (search.InvolvedObjects == null && conformity.InvolvedObjects == null)
				{
					return conformity;
				}

				if (search.InvolvedObjects == null || conformity.InvolvedObjects == null)
				{
					continue;
				}

				var searchInvolved = search.InvolvedObjects.Cast<object>();
				var update = conformity.InvolvedObjects.Cast<object>();

				if (searchInvolved.SequenceEqual(update))
				{
					return conformity;
				}
			}

			return null;
		}

		/// <summary>
		/// The only finder that compares objects through DoObjectsMatch, so two violations on
		/// different ModuleIdentifiable instances with the same Id count as one entry.
		/// </summary>
		private static RuleConstraintViolation? FindMatchingViolation(RuleConstraintViolation search, List<RuleConstraintViolation> violations)
		{
			foreach (var violation in violations)
			{
				if (search.Rule.Name != violation.Rule.Name)
				{
					continue;
				}

				if (!DoObjectsMatch(search, violation))
				{
					continue;
				}

				if (search.InvolvedObjects == null && violation.InvolvedObjects == null)
				{
					return violation;
				}

				if (search.InvolvedObjects == null || violation.InvolvedObjects == null)
				{
					continue;
				}

				var searchInvolved = search.InvolvedObjects.Cast<object>();
				var update = violation.InvolvedObjects.Cast<object>();

				if (searchInvolved.SequenceEqual(update))
				{
					return violation;
				}
			}

			return null;
		}

		/// <summary>
		/// Two ModuleIdentifiable objects match on equal Id; every other case falls back to
		/// reference identity.
		/// </summary>
		private static bool DoObjectsMatch(RuleConstraintViolation search, RuleConstraintViolation violation)
		{
			if (search.Object is ModuleIdentifiable searchModule && violation.Object is ModuleIdentifiable objectModule)
			{
				if (searchModule.Id == objectModule.Id)
				{
					return true;
				}
			}

			return ReferenceEquals(search.Object, violation.Object);
		}

		private static RuleConstraintViolation? FindMatchingViolation(RuleConformity search, IEnumerable<RuleConstraintViolation> violations)
		{
			foreach (var violation in violations)
			{
				if (search.Rule.Name != violation.Rule.Name)
				{
					continue;
				}

				if (!ReferenceEquals(search.Object, violation.Object))
				{
					continue;
				}

				if (search.InvolvedObjects == null && violation.InvolvedObjects == null)
				{
					return violation;
				}

				if (search.InvolvedObjects == null || violation.InvolvedObjects == null)
				{
					continue;
				}

				var searchInvolved = search.InvolvedObjects.Cast<object>();
				var update = violation.InvolvedObjects.Cast<object>();

				if (searchInvolved.SequenceEqual(update))
				{
					return violation;
				}
			}

			return null;
		}

		/// <summary>
		/// Taking the queued updates and installing an empty bag happen under the lock that
		/// UpdateRuleConstraintViolations also holds, so no Add can land in a bag after it has been
		/// drained.
		/// </summary>
		private IEnumerable<StatusUpdate> SwapUpdates()
		{
			var newUpdates = new ConcurrentBag<StatusUpdate>();
			lock (_updatesLock)
			{
				return Interlocked.Exchange(ref _updates, newUpdates).ToArray();
			}
		}

		public void UpdateRuleConstraintViolations(IEnumerable<RuleConstraintViolation> violations, IEnumerable<RuleConformity> conformities)
		{
			var newUpdate = new StatusUpdate(violations, conformities);
			lock (_updatesLock)
			{
				_updates.Add(newUpdate);
			}
		}

		public UpdateResult Extract()
		{
			var updates = SwapUpdates();
			var updatesToAdd = ExtractDistinctUpdates(updates);
			return updatesToAdd;
		}
	}
}
