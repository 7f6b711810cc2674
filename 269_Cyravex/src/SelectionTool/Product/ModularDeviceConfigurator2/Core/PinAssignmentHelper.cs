/*
 * Builds pin-assignment tables that pair each accessory terminal with the module pin wired to it,
 * for display in a pin-assignment popup. For each pair, Item1 is the module id and Item2 the
 * accessory id. The accessory's pin entries set the table size through their "row.column"
 * positions. Localized headers are created alternating between clamp and clamp-assignment columns.
 * MappingPinAssignments writes each terminal into its cell and the matching module pin one column
 * to the right. The filled Table is then copied into a DataTable for binding.
 */
using System.Collections.Generic;
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Data;
using System;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
	public static class PinAssignmentHelper
	{
		#region Fields

		/// <summary>
		/// Text ids resolved through LocaleText. Each header is the localized text plus a space and
		/// a 1-based counter, such as "&lt;clamp text&gt; 1".
		/// </summary>
		public const string ClameTextId = "MDC.Column.Clamp";
		public const string ClampAssignmentTextId = "MDC.Column.ClampAssignment";

		#endregion Fields

		#region Methods

		/// <summary>
		/// Column names come from the Table's columns, and each row's ColumnsContent becomes the
		/// DataRow's ItemArray in order. A null table gives an empty DataTable.
		/// </summary>
		private static DataTable ConvertToDataTable(Table table)
		{
			if (table == null)
			{
				return new DataTable();
			}

			DataTable resultTable = new DataTable();
			table.Columns.ForEach(column => resultTable.Columns.Add(new DataColumn(column.ColumnName)));
			table.Rows.ForEach(row =>
			{
				DataRow newDataRow = resultTable.NewRow();
				newDataRow.ItemArray = row.ColumnsContent.OfType<object>().ToArray();
				resultTable.Rows.Add(newDataRow);
			});

			return resultTable;
		}

		/// <summary>
		/// Pairs are skipped when either id is empty or when the accessory has no pin assignment.
		/// The output keeps the input order.
		/// </summary>
		public static List<Tuple<string, string, DataTable>> CreatePinAssignments(IEnumerable<Tuple<string, string>> mlfbAccessoryTuples)
		{
			var pinAssignments = new List<Tuple<string, string, DataTable>>();

			foreach (var tuple in mlfbAccessoryTuples)
			{
				if (string.IsNullOrEmpty(tuple.Item1)|| string.IsNullOrEmpty(tuple.Item2))
				{
					continue;
				}
				// Materialized so that Count can be checked and the same list reused for both
				// sizing and mapping.
				var accessoryPinAssignment = ServiceHelper.ProductService.GetArticlePinAssignment(tuple.Item2).ToList();

				if (accessoryPinAssignment.Count == 0)
				{
					continue;
				}

				var modulePinAssignments = ServiceHelper.ProductService.GetArticlePinAssignment(tuple.Item1);

				var basePinAssignment = CreateTable(accessoryPinAssignment);

				MappingPinAssignments(basePinAssignment, accessoryPinAssignment, modulePinAssignments);

				var resultDataTable = ConvertToDataTable(basePinAssignment);

				pinAssignments.Add(new Tuple<string, string, DataTable>(tuple.Item1, tuple.Item2, resultDataTable));
			}

			return pinAssignments;
		}

		/// <summary>
		/// Same pipeline as CreatePinAssignments, except that Item3 is carried through to the
		/// result unchanged.
		/// </summary>
		public static List<Tuple<string, string, string, DataTable>> CreatePinAssignmentsWithSlots(IEnumerable<Tuple<string, string, string>> mlfbAccessoryTuples)
		{
			var pinAssignments = new List<Tuple<string, string, string, DataTable>>();

			foreach (var tuple in mlfbAccessoryTuples)
			{
				if (string.IsNullOrEmpty(tuple.Item1) || string.IsNullOrEmpty(tuple.Item2))
				{
					continue;
				}
				var accessoryPinAssignment = ServiceHelper.ProductService.GetArticlePinAssignment(tuple.Item2).ToList();

				if (accessoryPinAssignment.Count == 0)
				{
					continue;
				}

				var modulePinAssignments = ServiceHelper.ProductService.GetArticlePinAssignment(tuple.Item1);

				var basePinAssignment = CreateTable(accessoryPinAssignment);

				MappingPinAssignments(basePinAssignment, accessoryPinAssignment, modulePinAssignments);

				var resultDataTable = ConvertToDataTable(basePinAssignment);

				pinAssignments.Add(new Tuple<string, string, string, DataTable>(tuple.Item1, tuple.Item2, tuple.Item3, resultDataTable));
			}

			return pinAssignments;
		}

		/// <summary>
		/// Expects every entry's Position to hold two dot-separated integers.
		/// </summary>
		private static Table CreateTable(IEnumerable<ArticlePinAssignment> accessoryPinAssignment)
		{
			if (accessoryPinAssignment == null)
			{
				return null;
			}

			var pinAssignment = accessoryPinAssignment.ToList();

			// Ordering ascending and taking the last element yields the largest index. For
			// positions "0.0", "2.1" and "1.2", the largest row is 2 and the largest column is 2,
			// giving 3 rows and 3 columns.
			var positionRow = pinAssignment.OrderBy(articlePinAssignment => GetPosition(articlePinAssignment)[0]).Select(articlePinAssignment => GetPosition(articlePinAssignment)[0]).LastOrDefault();
			var positionColumn = pinAssignment.OrderBy(articlePinAssignment => GetPosition(articlePinAssignment)[1]).Select(articlePinAssignment => GetPosition(articlePinAssignment)[1]).LastOrDefault();

			var rows = positionRow + 1;
			var columns = positionColumn + 1;

			List<String> texts = new List<string>();
			// The columns contain the header for the clamp and the clamp assignment alternately.
			int j;
			// Both counters are 1-based and advance independently, so with three columns the
			// headers run Clamp 1, Assignment 1, Clamp 2.
			int clampColumn = 1, clampAssignmentColumn = 1;
			for (j=0 ; j < columns; j++)
			{
				if (j%2==0)
				{
					texts.Add(ServiceHelper.LocaleText.GetText(ClameTextId) + " " + clampColumn.ToString());
					clampColumn++;
				}
				else
				{
					texts.Add(ServiceHelper.LocaleText.GetText(ClampAssignmentTextId) + " " + clampAssignmentColumn.ToString());
					clampAssignmentColumn++;
				}
			}
			// If columns is odd, then the content must be wrapped by another "clamp assignment" column.
			if (j%2!=0)
			{
				// The loop ends at j equal to columns, so an odd count adds Assignment 2. This
				// gives the last clamp column a neighbour, which MappingPinAssignments needs
				// because it writes to column + 1.
				texts.Add(ServiceHelper.LocaleText.GetText(ClampAssignmentTextId) + " " + clampAssignmentColumn.ToString());
			}

			// The header list always has an even length and becomes the Table's columns; rows is
			// the largest row index plus one.
			return new Table(rows, texts);
		}

		/// <summary>
		/// The caller-supplied filter turns the ids into module/accessory pairs. A null id list
		/// short-circuits to an empty result without calling the filter.
		/// </summary>
		public static IEnumerable<Tuple<string, string, DataTable>> DefinePinAssignments(IEnumerable<string> mlfbs, Func<IEnumerable<string>, IEnumerable<Tuple<string, string>>> filterMlfbAccessoryRelation)
		{
			if (mlfbs == null)
			{
				return new List<Tuple<string, string, DataTable>>();
			}

			return CreatePinAssignments(filterMlfbAccessoryRelation(mlfbs));
		}

		/// <summary>
		/// The ids are passed to the popup as an array snapshot. A null sequence makes ToArray
		/// throw ArgumentNullException.
		/// </summary>
		public static void DisplayPopup(IEnumerable<string> mlfbs) => ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.PinAssignment, PopupAreas.Center, mlfbs.ToArray());

		// Get from property Position. Splits the values of the property with "." between. The return value represents the indices of the row and column
		private static List<int> GetPosition(ArticlePinAssignment pinAssignment)
		{
			if (string.IsNullOrEmpty(pinAssignment.Position))
			{
				return null;
			}

			var indexes = pinAssignment.Position.SplitOnSeperator(".");

			// "3.1" gives [3, 1], while "3" or "1.2.3" gives null. A non-numeric part makes
			// Convert.ToInt32 throw a FormatException.
			if (indexes.Length == 2)
			{
				return indexes.Select(postionIndex => Convert.ToInt32(postionIndex)).ToList();
			}

			return null;
		}

		/// <summary>
		/// Example: an accessory pin with Value "A1", Position "0.0" and an empty PositionText
		/// writes "A1" at cell (0,0). A module pin whose Mapping is "A1" and whose Value is "L+"
		/// then writes "L+" at (0,1). A terminal with no matching module pin leaves its right-hand
		/// cell untouched.
		/// </summary>
		private static void MappingPinAssignments(Table basePinAssignment, IEnumerable<ArticlePinAssignment> terminalPinAssignments, IEnumerable<ArticlePinAssignment> modulePinAssignments)
		{
			if (terminalPinAssignments == null || modulePinAssignments == null)
			{
				return;
			}
			// Materialized once so the inner search does not re-enumerate the source for every
			// terminal.
			var pinAssignments = modulePinAssignments.ToList();

			foreach (var pinAssignment in terminalPinAssignments)
			{
				// Definde terminal name for the accessory
				var indexes = GetPosition(pinAssignment);
				var indexOfRow = indexes[0];
				var indexOfColumn = indexes[1];
				// A non-empty PositionText is shown in preference to the raw pin value.
				basePinAssignment.SetCellContent(indexOfRow, indexOfColumn, string.IsNullOrEmpty(pinAssignment.PositionText)?pinAssignment.Value:pinAssignment.PositionText);

				// Define name for module that would be connected with terminal
				foreach(var iPinAssignment in pinAssignments)
				{
					if (iPinAssignment.Mapping != pinAssignment.Value)
					{
						continue;
					}

					basePinAssignment.SetCellContent(indexOfRow, indexOfColumn+1, iPinAssignment.Value);

					// Only the first module pin with a matching Mapping is used; later matches are
					// ignored.
					break;
				}
			}
		}
		#endregion 
	}
}
