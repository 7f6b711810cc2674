/*
 * Provides the shared selection pipeline for device filters. SelectMlfbs copies the handler's
 * search space, narrows it through every criterion in FilterHandler, then narrows again for the
 * smallest-of and greatest-of conditions. It finally sorts the result with ResultComparer. Each
 * filter step appends a log entry holding the list before and after it. Derived constructors run
 * after this one installs defaults, so they can replace ResultComparer and set ProductGroup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public abstract class BaseDeviceFilter : IDeviceFilter
	{
		public MlfbSearchSpaceHandler MlfbHandler { get; set; } = new MlfbSearchSpaceHandler();
		public FilterCollectionHandler FilterHandler { get; set; } = new FilterCollectionHandler();
		private bool m_DoUnitTest = false;
		private PmdProductGroup m_ProductGroup;

		protected BaseDeviceFilter()
		{
			ResultComparer = new BaseDeviceFilterResultComparer();
			FailureReasons = new SelectionFailureReasons();
		}

		#region --- IDeviceFilter ---
		
		public PmdProductGroup ProductGroup
		{
			get { return m_ProductGroup; }
			// The group is also pushed into the current FilterHandler; a FilterHandler assigned
			// later only receives it when ProductGroup is set again.
			set
			{
				m_ProductGroup = value;
				FilterHandler.ProductGroup = value;
			}
		}

		public BaseDeviceFilterResultComparer ResultComparer { get; set; }

		public ICpdBackendServiceContainer Services { get; set; }

		public SelectionFailureReasons FailureReasons { get; set; }

		public bool DoUnitTest
		{
			get { return m_DoUnitTest; }
			set
			{
				// Mirrored into the current MlfbHandler in the same way.
				m_DoUnitTest = value;
				MlfbHandler.DoUnitTest = value;
			}
		}

		public abstract IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs,
												IList<string> mlfbSearchSpace,
												CultureInfo culture,
												out DeviceFilterLog filterLog,
												out IList<string> mlfbResults);

		/// <summary>
		/// Passes no search space and discards the MLFB results.
		/// </summary>
		public virtual IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
		{
			return SelectDevice(inputArgs, null, culture, out filterLog, out _);
		}

		public virtual IFilterResult SelectDeviceForContext(BaseInputArgs inputArgs,
															IList<string> mlfbSearchSpace,
															CultureInfo culture,
															out DeviceFilterLog filterLog,
															out IList<string> mlfbResults)
		{
			// CreateContextResult returns null in this class; overrides supply the container that
			// receives the device results, which are added only when SelectDevice returns a list.
			var result = CreateContextResult(inputArgs);
			var deviceResult = SelectDevice(inputArgs, mlfbSearchSpace, culture, out filterLog, out mlfbResults);
			if (deviceResult != null)
			{
				result.AddDeviceResults(deviceResult);
			}

			return result;
		}

		/// <summary>
		/// Each filter keeps only the MLFBs that passed it, so the output is the set that passed
		/// every filter.
		/// </summary>
		private IList<string>? DoFilterPass1(IList<string> searchMlfbs, DeviceFilterLog filterLog)
		{
			var results = new List<string>();

			foreach (var filter in FilterHandler.Filters)
			{
				var logEntry = new FilterLogEntryPmd()
				{
					ParentLog = filterLog,
					Filter = filter,
					MlfbCountBefore = searchMlfbs.Count
				};

				logEntry.InitMlfbsBefore(searchMlfbs);

				logEntry.Pass1 = true;
				foreach (var mlfbId in searchMlfbs)
				{
					var deviceValue = GetDeviceValue(mlfbId, filter);

					bool compareSuccess = false;
					if (deviceValue != null &&
						deviceValue.Type != PmdValueType.PmdEmpty &&
						deviceValue.Type != PmdValueType.PmdNoData &&
						deviceValue.Type != PmdValueType.PmdEmpty)
					{
						compareSuccess = DoCompare(filter, deviceValue, mlfbId);
					}
					else
					{
						// A missing, empty or no-data value normally drops the MLFB. Only these
						// three conditions still call DoCompare with it.
						if (filter.CompareCondition == PmdCompareCondition.EmptyOrNoDataOrEqual ||
							filter.CompareCondition == PmdCompareCondition.NotContains ||
							filter.CompareCondition == PmdCompareCondition.Custom)
							// if something is not available for the compare condition, 
							// we do the compare in any case (e.g. for the compare condition "Not contains" we want to keep all mlfbs that don't have the value irrespective of the values
							compareSuccess = DoCompare(filter, deviceValue, mlfbId);
					}
						
					if (compareSuccess)
					{
						results.Add(mlfbId);
					}
				}

				// Survivors feed the next filter: 100 MLFBs, a filter keeping 40 and then one
				// keeping 5 logs 100→40 and 40→5.
				searchMlfbs = results;
				results = new List<string>();

				logEntry.MlfbCountAfter = searchMlfbs.Count;
				logEntry.InitMlfbsAfter(searchMlfbs);
				filterLog.FilterLogEntries.Add(logEntry);
			}

			return searchMlfbs;
		}

		/// <summary>
		/// Runs only for SmallestOfGreaterOrEqual and GreatestOfSmallerOrEqual. Pass 1 already kept
		/// values on the right side of the compare value, and this pass keeps only those equal to
		/// the extreme among them.
		/// </summary>
		private IList<string> DoFilterPass2(IList<string> searchMlfbs, DeviceFilterLog filterLog)
		{
			foreach (var filter in FilterHandler.Filters)
			{
				// The flag named greatest is set for SmallestOfGreaterOrEqual and replaces the
				// tracked value whenever a value is not greater or equal, so it ends at the
				// minimum. The smallest flag ends at the maximum instead. Values 16, 20, 16 under
				// SmallestOfGreaterOrEqual keep both 16s.
				bool greatest = filter.CompareCondition == PmdCompareCondition.SmallestOfGreaterOrEqual;
				bool smallest = filter.CompareCondition == PmdCompareCondition.GreatestOfSmallerOrEqual;
				if (greatest || smallest)
				{
					var logEntry = new FilterLogEntryPmd()
					{
						ParentLog = filterLog,
						Filter = filter,
						MlfbCountBefore = searchMlfbs.Count
					};

					logEntry.InitMlfbsBefore(searchMlfbs);

					logEntry.Pass1 = false;

					PmdValue? greatestValue = null;
					foreach (var mlfbId in searchMlfbs)
					{
						var deviceValue = GetDeviceValue(mlfbId, filter);
						// Seeded from the first MLFB; an empty list leaves it null and returns an
						// empty list.
						if (greatestValue == null)
							greatestValue = new PmdValue(deviceValue);

						if (greatest && !deviceValue.IsGreaterOrEqual(greatestValue))
							greatestValue = deviceValue;

						if (smallest && !deviceValue.IsSmallerOrEqual(greatestValue))
							greatestValue = deviceValue;
					}

					List<string> results = new List<string>();
					foreach (var mlfbId in searchMlfbs)
					{
						if (GetDeviceValue(mlfbId, filter).IsEqual(greatestValue))
						{
							results.Add(mlfbId);
						}
					}

					searchMlfbs = results;

					logEntry.MlfbCountAfter = searchMlfbs.Count;
					logEntry.InitMlfbsAfter(searchMlfbs);
					filterLog.FilterLogEntries.Add(logEntry);
				}
			}

			return searchMlfbs;
		}

		/// <summary>
		/// Equal, NotEqual and StartsWith use the disjunction variants when more than one compare
		/// value is given. The two extreme conditions share the plain greater or smaller checks
		/// here, because pass 2 narrows them further.
		/// </summary>
		private static bool DoCompare(IFilterCriteria filter, PmdValue? pmdValue, string mlfb)
		{
			bool closeMlfb = false;

			switch (filter.CompareCondition)
			{
				case PmdCompareCondition.Equal:
					if (filter.CompareValues.Count > 1)
					{
						if (pmdValue.IsEqualDisjunction(filter.CompareValues))
							closeMlfb = true;
					}
					else
					{
						if (pmdValue.IsEqual(filter.CompareValues))
							closeMlfb = true;
					}
					break;
				case PmdCompareCondition.NotEqual:
					if (filter.CompareValues.Count > 1)
					{
						if (pmdValue.IsNotEqualDisjunction(filter.CompareValues))
							closeMlfb = true;
					}
					else
					{
						if (!pmdValue.IsEqual(filter.CompareValues))
							closeMlfb = true;
					}
					break;
				case PmdCompareCondition.GreaterOrEqual:
				case PmdCompareCondition.SmallestOfGreaterOrEqual:
					if (pmdValue.IsGreaterOrEqual(filter.CompareValues))
						closeMlfb = true;
					break;
				case PmdCompareCondition.GreatestOfSmallerOrEqual:
				case PmdCompareCondition.SmallerOrEqual:
					if (pmdValue.IsSmallerOrEqual(filter.CompareValues))
						closeMlfb = true;
					break;
				case PmdCompareCondition.InRange:
					if (pmdValue.IsInRange(filter.CompareValues))
						closeMlfb = true;
					break;
				case PmdCompareCondition.Contains:
					if (pmdValue.IsContainedInList(filter.CompareValues))
						closeMlfb = true;
					break;
				case PmdCompareCondition.NotContains:
					// A missing value counts as not contained, so MLFBs lacking it are kept.
					if (pmdValue == null || !pmdValue.IsContainedInList(filter.CompareValues))
						closeMlfb = true;
					break;
				case PmdCompareCondition.EmptyOrNoDataOrEqual:
					if (pmdValue.IsEmptyOrNoDataOrEqual(filter.CompareValues)) // null is possible here since we search for unavailable values (PMD name not set for example).
						closeMlfb = true;
					break;
				case PmdCompareCondition.StartsWith:
					if (filter.CompareValues.Count > 1)
					{
						if (pmdValue.StartsWithDisjunction(filter.CompareValues))
							closeMlfb = true;
					}
					else
					{
						if (pmdValue.StartsWith(filter.CompareValues))
							closeMlfb = true;
					}
					break;
				case PmdCompareCondition.Custom:
					// Without a delegate a Custom filter rejects every MLFB; the final false
					// argument marks this as not the post-filter pass.
					if (filter.DoCustomFilter != null)
					{
						if (filter.DoCustomFilter(mlfb, filter.PmdDescr, filter.CustomValues, pmdValue, false))
							closeMlfb = true;
					}
					break;
				default:
					// An unlisted condition aborts the whole selection.
					throw new NotSupportedException(string.Format("compare condition {0} not yet implemented in device filters", filter.CompareCondition));
			}

			return closeMlfb;
		}

		/// <summary>
		/// Same lookup as GetDeviceValue but without falling back to the alternative descriptions;
		/// a null filter yields null.
		/// </summary>
		protected static PmdValue? GetDeviceValueOnlyFromDesrc(string mlfb, IFilterCriteria filter)
		{
			PmdValue deviceValue = null;

			if (filter != null)
			{
				if (filter.GetDeviceValue == null)
				{
					deviceValue = PmdHelper.GetPmdValue(mlfb, filter.PmdDescr);
				}
				else
				{
					// value can be obtained by some other method, e.g. we need to consider oddity of a value.
					deviceValue = filter.GetDeviceValue(mlfb);
				}
			}

			return deviceValue;
		}

		protected static PmdValue? GetDeviceValue(string mlfb, IFilterCriteria filter)
		{
			PmdValue deviceValue = null;

			if (filter != null)
			{
				if (filter.GetDeviceValue == null)
				{
					deviceValue = PmdHelper.GetPmdValue(mlfb, filter.PmdDescr);
					// Alternatives are tried in order and the first usable one wins. If none is
					// usable, the last alternative's value is returned, or the primary one when
					// the list is empty.
					if (
						deviceValue == null ||
						deviceValue.Type == PmdValueType.PmdNoData ||
						deviceValue.Type == PmdValueType.PmdEmpty)
					{
						/* if there are obtainable alternatives for leaning process, we take the first one that is found. */
						foreach (var altPmd in filter.AlternativePmdDescrs)
						{
							deviceValue = PmdHelper.GetPmdValue(mlfb, altPmd);
							if (deviceValue != null &&
								deviceValue.Type != PmdValueType.PmdNoData &&
								deviceValue.Type != PmdValueType.PmdEmpty)
								break;
						}
					}
				}
				else
				{
					// value can be obtained by some other method, e.g. we need to consider oddity of a value.
					deviceValue = filter.GetDeviceValue(mlfb);
				}
			}

			return deviceValue;
		}

		#endregion

		#region --- Functionality ---

		public IList<string> SelectMlfbs(ref DeviceFilterLog filterLog, CultureInfo culture)
		{
			IList<string> searchMlfbs = new List<string>(MlfbHandler.SearchSpace);

			if (filterLog == null)
			{
				// When the caller passes no log, one without a product group is created and handed
				// back through the ref parameter.
				filterLog = new DeviceFilterLog(PmdProductGroup.None, culture);
			}

			searchMlfbs = DoFilterPass1(searchMlfbs, filterLog);

			IList<string> searchMlfbsFinal = DoFilterPass2(searchMlfbs, filterLog);

			// now sort the results
			searchMlfbsFinal = SortResults(searchMlfbsFinal);

			// Failure reasons are extracted only when the sorted list is empty.
			if (searchMlfbsFinal.Count <= 0)
				// get the filter in which we don't have any results anymore
				filterLog.ExtractFailureReasonsFromLog();

			return searchMlfbsFinal;
		}

		
		public virtual IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
		{
			return null;
		}

		public virtual IFilterResult CreateContextResult(BaseInputArgs inputArgs)
		{
			return null;
		}

		protected virtual IList<string> SortResults(IList<string> mlfbs)
		{
			// Sorts a copy; List.Sort is unstable, so entries the comparer ranks equal may come
			// out in any order.
			var sortedMlfbs = new List<string>(mlfbs);

			sortedMlfbs.Sort(this.ResultComparer);

			return sortedMlfbs;
		}

		#endregion
	}

	//------------------------------------------------------------------------

	// # class BaseDeviceFilterResultComparer - the sorting of the resulting feeders

	public class BaseDeviceFilterResultComparer : IComparer<string>
	{
		/// <summary>
		/// Not read by this comparer; derived comparers such as the 5SY one use it for curve
		/// lookups.
		/// </summary>
		public Poles Poles { get; set; }


		public BaseDeviceFilterResultComparer()
		{
		}


		#region --- IComparable<T>.CompareTo ---

		public virtual int Compare(string x, string y)
		{
			ArgumentNullException.ThrowIfNull(x, "x");
			ArgumentNullException.ThrowIfNull(y, "y");

			// Ascending and case-insensitive, so entries differing only in letter case compare
			// equal.
			return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
		}

		#endregion
	}
}
