/*
 * Works out combined safety figures for one channel, for a two-channel group, and for a single
 * group loaded from its article, and finds a group's use case. Channel results are read from the
 * SafetyValues of each non-null group in the channel. Zero and NaN entries are dropped, and the
 * rest are combined through the calculation kernel. The standard (Norm) decides which figures are
 * calculated: IEC 62061 yields lambdaD, PFHd, DC and SIL, while ISO 13849-1 yields MTTFd, DC, PFHd
 * and PL. Computing a channel can write a derived T2 and T2Frequency back into that channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business
{
	
	public class SafetyValuesService : ISafetyValuesService
	{
		private readonly IVdmaCollection _collection;
		private readonly ICalculationKernel _kernel;
		private readonly IReadOnlyGraph _graph;

		public SafetyValuesService(IVdmaCollection collection, IReadOnlyGraph graph)
		{
			_graph = graph;
			_collection = collection;
			_kernel = new CalculationKernel();
		}

		/// <summary>
		/// None and any unlisted value map to a NaN factor; for example, Five becomes a factor of
		/// 0.05.
		/// </summary>
		public Percent CcfFactorAsPercent(CcfFactors factor)
		{
            return factor switch
            {
                Calculation.Fields.CcfFactors.None => Percent.FromFactor(double.NaN),
                Calculation.Fields.CcfFactors.One => Percent.FromFactor(0.01),
                Calculation.Fields.CcfFactors.Two => Percent.FromFactor(0.02),
                Calculation.Fields.CcfFactors.Five => Percent.FromFactor(0.05),
                Calculation.Fields.CcfFactors.Ten => Percent.FromFactor(0.1),
                _ => Percent.FromFactor(double.NaN)
            };
		}

		/// <summary>
		/// Gives the MTTFd cap per category, which GetSafetyValues(TwoChannelGroup) applies to each
		/// channel before combining. Every category other than Cat3 and Cat4 returns 0.
		/// </summary>
		public int GetMttfdLimit(ArchitectureIso architecture) =>
			architecture switch
			{
				ArchitectureIso.Cat3 => 100,
				ArchitectureIso.Cat4 => 2500,
				_ => 0
			};

		public ISafetyValuesBase GetSafetyValues(Group group)
		{
			// The article is looked up by the group's ArticleId, and a new Persistence loads the
			// values from that article and group.
			var article = _graph.GetArticle(group.ArticleId);
			return new Persistence().LoadSafetyValues(article, group);
		}

		public SafetyValues GetSafetyValues(Channel channel)
		{
			// Norm is the first non-default norm found among the channel's groups. If every group
			// has the default, neither standard branch below runs and only T1 is set.
			var safetyValues = new SafetyValues
			{
				Norm = ExtractSafetyValuesFromChannelGroups(channel).Select(x => x.Norm)
					.FirstOrDefault(x => !Equals(x, default(SafetyStandard)))
			};

            // Only T1 values that are not zero or NaN are passed in; a failed kernel result
            // becomes NaN.
            var t1 = _kernel.T1FromT1s(
                ExtractSafetyValueFromChannelGroups(channel, x => x.T1).ToArray()
            );
			safetyValues.T1 = t1.ValueOr(double.NaN);

			if (safetyValues.Norm == SafetyStandard.Iec62061)
			{
				var pfhd = _kernel.PfhdFromPfhds(
					ExtractSafetyValuesFromChannelGroups(channel).Select(x => x.Pfhd)
						.Where(x => !IsZeroOrNaN(x.Value)).ToArray()
				);
				safetyValues.Pfhd = pfhd.ValueOr(Pfhd.None);
				// Each group supplies its lambdaD, or its PFHd value when lambdaD is zero or NaN.
				var lambdaD = _kernel.LambdaDFromLambdaDs(ExtractLambdaDsFromChannelGroups(channel).ToArray());
				safetyValues.LambdaD = lambdaD.ValueOr(double.NaN);

				// T2 is derived from the groups only when the channel has no usable T2 or
				// frequency. The result is stored on the channel itself, so later calls read it
				// directly.
				if (IsZeroOrNaN(channel.T2) || channel.T2Frequency == FrequencyTimeSpan.None)
				{
					var frequencyData = ExtractSafetyValuesFromChannelGroups(channel)
						.Select(x => new Frequency(x.T2, x.T2Frequency.ConvertToTimeSpan()));

					var existingFrequencies = frequencyData.ToArray();
					if (existingFrequencies.Any())
					{
						var aggregatedT2Frequency = CalculateT2FrequencyFromFrequencies(existingFrequencies);
						// An aggregate whose PerTime is TimeSpan.MaxValue is not written back, so
						// the channel keeps its empty T2.
						if(!aggregatedT2Frequency.PerTime.Equals(TimeSpan.MaxValue))
						{
							channel.T2 = aggregatedT2Frequency.Amount;
							channel.T2Frequency = aggregatedT2Frequency.PerTime.ConvertToFrequencyTimeSpan();
						}
						
					}
				}

				safetyValues.T2 = channel.T2;
				safetyValues.T2Frequency = channel.T2Frequency;
				
			}

			if (safetyValues.Norm == SafetyStandard.Iso138491)
			{
				var mttfd = _kernel.MttfdForChannel(ExtractMttfdsFromChannelGroups(channel).ToArray());
				safetyValues.Mttfd = mttfd.ValueOr(double.NaN);
			}

			return safetyValues;
		}

		/// <summary>
		/// Returns null unless both channels report AllFilled, so the channel values read below are
		/// always present.
		/// </summary>
		public SafetyValues? GetSafetyValues(TwoChannelGroup group)
		{
			if (!group.TopChannel.AllFilled() || !group.BottomChannel.AllFilled())
			{
				return null;
			}

			var firstChannel = new ChannelComponent(group.TopChannel);

			var secondChannel = new ChannelComponent(group.BottomChannel);

			var dcs = new[] { Percent.FromNumber((long)group.Dc1), Percent.FromNumber((long)group.Dc2) };

			// Norm is taken from the top channel only. An unset ArchitecturalConstraints becomes
			// No here.
			var safetyValues = new SafetyValues
			{
				CcfFactor = group.CcfFactors,
				ArchitecturalConstraints = group.ArchitecturalConstraints.GetValueOrDefault(ArchitecturalConstraints.No),
				Norm = firstChannel.Standard,
				ArchitectureIso = group.Category,
				ArchitectureIec = ArchitectureIec.TwoChannel,
				CcfPoints = group.CcfPoints,
				Description = group.Description,
				Subsystem = group.SubsystemType
			};

			// Both channels share the shorter T1.
			var t1 = Math.Min(firstChannel.T1, secondChannel.T1);
			// The frequency with the higher per-hour rate wins; for example, once per hour beats
			// once per day. It is then expressed per hour as t2.
			var aggregatedT2Frequency = CalculateT2FrequencyFromFrequencies(
				new[] { firstChannel, secondChannel }.Select(
					x => new Frequency(x.T2, x.T2Frequency.ConvertToTimeSpan())));
			var t2 = aggregatedT2Frequency.PerHour();

			// The IEC path needs a CCF factor, so None skips every IEC figure.
			if (safetyValues.Norm == SafetyStandard.Iec62061 && safetyValues.CcfFactor != CcfFactors.None)
			{
				var ccfFactor = CcfFactorAsPercent(safetyValues.CcfFactor);
				var channelDc = _kernel.DcFromDcsIec(dcs);
				safetyValues.Dc = channelDc.ValueOr(Percent.Zero).AsNumber();

				var lambdaD = _kernel.SumLambdaDes(
					new[] { firstChannel.LambdaD, secondChannel.LambdaD },
					dcs,
					t1,
					t2,
					ccfFactor,
					safetyValues.ArchitectureIec
				);
				safetyValues.LambdaD = lambdaD.ValueOr(double.NaN);

				var pfhd = _kernel.PfhdFromLambdaDIec(
					new[] { firstChannel.LambdaD, secondChannel.LambdaD },
					safetyValues.ArchitectureIec,
					dcs,
					t1,
					t2,
					ccfFactor
				);
				safetyValues.Pfhd = pfhd.ValueOr(Pfhd.None);

                // Uses the raw nullable group.ArchitecturalConstraints rather than the defaulted
                // value set above. WellTriedComponents is not assigned in this method.
                var categorySil = _kernel.GetSafetyIntegrityLevel(
					group.ArchitecturalConstraints,
                    Percent.FromNumber((long)safetyValues.Dc),
					safetyValues.WellTriedComponents,
                    ArchitectureIec.TwoChannel
				);

				var pfhdSil = _kernel.GetSafetyIntegrityLevel(safetyValues.Pfhd);

				// The SIL is the lower of the two underlying values; for example, 3 from PFHd and
				// 2 from the category give 2. If either lookup fails, the result is None.
				if (pfhdSil.Success && categorySil.Success)
				{
					safetyValues.Sil = (SafetyIntegrityLevel)Math.Min((int)pfhdSil.Value, (int)categorySil.Value);
				}
				else
				{
					safetyValues.Sil = SafetyIntegrityLevel.None;
				}
			}

			if (safetyValues.Norm == SafetyStandard.Iso138491)
			{
				var mttfdLimit = GetMttfdLimit(safetyValues.ArchitectureIso);
				// Each channel's MTTFd is capped before combining; for example, with Cat3 the
				// values 150 and 80 become 100 and 80.
				var firstMttfd = Math.Min(firstChannel.Mttfd, mttfdLimit);
				var secondMttfd = Math.Min(secondChannel.Mttfd, mttfdLimit);

				var mttfd = _kernel.MttfdForChannelGroup(new[] { firstMttfd, secondMttfd });
				safetyValues.Mttfd = mttfd.ValueOr(double.NaN);

				// DC is weighted by the uncapped MTTFd values, not by the capped ones.
				var channelDc = _kernel.DcFromDcsIso(dcs, new[] { firstChannel.Mttfd, secondChannel.Mttfd });
				safetyValues.Dc = channelDc.ValueOr(Percent.Zero).AsNumber();

				// The testing-channel MTTFd argument is fixed at Smaller50.
				var pfhd = _kernel.PfhdFromMttfdIso(
					safetyValues.ArchitectureIso,
					Percent.FromNumber(safetyValues.Dc),
					safetyValues.Mttfd,
					safetyValues.CcfPoints,
					safetyValues.Subsystem,
					Calculation.Fields.TestingChannelMttfd.Smaller50
				);
				safetyValues.Pfhd = pfhd.ValueOr(Pfhd.None);

				var performanceLevel = _kernel.GetPerformanceLevel(safetyValues.Pfhd);
				safetyValues.Pl = performanceLevel.ValueOr(PerformanceLevel.None);
			}

			return safetyValues;
		}

		/// <summary>
		/// Aggregate without a seed throws on an empty sequence. Both callers pass at least one
		/// item: one checks Any first and the other always passes two. On equal rates the later
		/// frequency is kept.
		/// </summary>
		private static Frequency CalculateT2FrequencyFromFrequencies(IEnumerable<Frequency> frequencyData) =>
			frequencyData.Aggregate((x, y) => x.PerHour() > y.PerHour() ? x : y);

		/// <summary>
		/// A group without SafetyValues, or with both lambdaD and PFHd zero or NaN, contributes
		/// nothing.
		/// </summary>
		private static IEnumerable<double> ExtractLambdaDsFromChannelGroups(Channel channel)
		{
			foreach (var group in ExtractGroupsFromChannel(channel))
			{
				if (group.GetSafetyValues() is not SafetyValues safetyValues)
				{
					continue;
				}

				if (!IsZeroOrNaN(safetyValues.LambdaD))
				{
					yield return safetyValues.LambdaD;
				}
				else if (!IsZeroOrNaN(safetyValues.Pfhd.Value))
				{
					yield return safetyValues.Pfhd.Value;
				}
			}
		}

		private IEnumerable<double> ExtractMttfdsFromChannelGroups(Channel channel)
		{
			foreach (var group in ExtractGroupsFromChannel(channel))
			{
				if (group.GetSafetyValues() is not SafetyValues safetyValues)
				{
					continue;
				}

				if (!IsZeroOrNaN(safetyValues.Mttfd))
				{
					yield return safetyValues.Mttfd;
				}
				else
				{
					// When MTTFd is missing, it is derived from PFHd and the kernel result's Value
					// is used directly. Zero or NaN outcomes are skipped.
					var mttfd = _kernel.MttfdFromPfhd(safetyValues.Pfhd).Value;
					if (!IsZeroOrNaN(mttfd))
					{
						yield return mttfd;
					}
				}
			}
		}

		/// <summary>
		/// Filters the groups of a channel for safety values, maps a desired field using the provided mapping function and <br/>
		/// returns all values that are not empty.
		/// </summary>
		/// <remarks>For the algorithm to yield, the value has to either be a double that is not zero or NaN or a string that is neither empty nor null.</remarks>
		/// <param name="channel"> Channel containing groups with safety relevant values.</param>
		/// <param name="selectFunc"> Mapping function.</param>
		/// <typeparam name="T">The type of the desired safety values</typeparam>
		private static IEnumerable<T> ExtractSafetyValueFromChannelGroups<T>(Channel channel, Func<SafetyValues, T> selectFunc)
		{
			foreach (var safetyValues in ExtractSafetyValuesFromChannelGroups(channel))
			{
				var result = selectFunc(safetyValues);
				// Only double and string results can be yielded; results of any other type are
				// always skipped.
				if (result is double number && !IsZeroOrNaN(number))
				{
					yield return result;
				}
				else if (result is string text && !string.IsNullOrEmpty(text))
				{
					yield return result;
				}
			}
		}

		/// <summary>
		/// Null results are removed, and then only SafetyValues instances are kept, so other
		/// ISafetyValuesBase implementations are dropped.
		/// </summary>
		private static IEnumerable<SafetyValues> ExtractSafetyValuesFromChannelGroups(Channel channel) =>
			ExtractGroupsFromChannel(channel).Select(x => x.GetSafetyValues())
				.FilterNull()
				.OfType<SafetyValues>();

		private static IEnumerable<Group> ExtractGroupsFromChannel(Channel channel) =>
			channel.Groups.FilterNull();

		/// <summary>
		/// The pattern matches positive and negative zero, and also NaN, because NaN compares false
		/// with both bounds.
		/// </summary>
		private static bool IsZeroOrNaN(double value) => value is not (< 0 or > 0) || double.IsNaN(value);

		/// <summary>
		/// Returns null when there is no graph or no article for the group. For other devices, only
		/// VDMA ones get a use case, with persistence tried before the collection. All remaining
		/// devices try the collection first and fall back to persistence.
		/// </summary>
		public UseCase? GetUseCase(Group group)
		{
			if (_graph == null)
			{
				return null;
			}

			var article = _graph.GetArticle(group.ArticleId);
			if (article == null)
			{
				return null;
			}

			var persitence = new Persistence();

			var vdmaDbFileName = group.GetSafetyValues()?.VdmaDbFileName;
			var device = article.GetDevice();
			if (OtherDeviceAdapter.IsOtherDevice(device))
			{
				return OtherDeviceAdapter.IsVdmaDevice(device)
					? persitence.LoadUseCase(article) ?? _collection.GetUseCase(group, vdmaDbFileName)
					: null;
			}

			return _collection.GetUseCase(group, vdmaDbFileName) ?? persitence.LoadUseCase(article);
		}
	}
}
