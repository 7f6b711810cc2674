/*
 * Looks up successor products and migrates order numbers and short option lists to a successor.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces.Database;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.Common
{
	public static class SuccessorProductHelper
	{
		public static bool HasSuccessorProduct(IDBAdapterForSysConstr dbAdapter, string fullOrderNumber)
		{
			var migrateInfo = GetSuccessorProductInfo(dbAdapter, fullOrderNumber);

			// A successor exists only when the lookup yields a non-empty successor order number; a
			// null adapter or empty order number counts as none.
			return !string.IsNullOrEmpty(migrateInfo?.SuccessorOrderNumber);
		}

		public static SuccessorProductInfo? GetSuccessorProductInfo(IDBAdapterForSysConstr dbAdapter, string fullOrderNumber)
		{
			if(dbAdapter is null)
			{
				return null;
			}

			if(string.IsNullOrEmpty(fullOrderNumber))
			{
				return null;
			}

			// The full order number is split so that the database is queried with the base order
			// number and the short options separately.
			var (ordNoWithoutShortoptions, shortoptions, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(fullOrderNumber);

			var successorProductInfo = dbAdapter.GetSuccessorProduct(ordNoWithoutShortoptions, shortoptions);

			return successorProductInfo;
		}

		public static List<string> MigrateShortOptions(string shortOptions, string shortOptions2BeRemoved, string shortOptions2BeAdded)
		{
			var shoList = OrderNumberOperations.SplitShortOptions(shortOptions);
			var shoListRemoved = OrderNumberOperations.SplitShortOptions(shortOptions2BeRemoved);
			var shoListAdded = OrderNumberOperations.SplitShortOptions(shortOptions2BeAdded);

			// Removal happens before the new options are added, so an option in both the removed
			// and added lists ends up present; duplicates already in shortOptions or in the added
			// list are kept.
			_ = shoList.RemoveAll(x => shoListRemoved.Contains(x));
			shoList.AddRange(shoListAdded);
			shoList.Sort();

			return shoList;
		}

		public static string BuildFullArticleOrdNbWithExtensionTexts(string ordNbWithoutShortoptions, List<string> shortOptions, string extTexts)
		{
			// Short options are joined with '+', and one space separates them from the extension
			// texts, even when those are empty.
			return new OrderNumberOperations(ordNbWithoutShortoptions, shortOptions).GetOrderNumberWithShortOptionsAsString('+') + " " + extTexts;
		}

		public static string MigrateOrderNumber(string oldOrderNo, string newOrderNo)
		{
			if(string.IsNullOrEmpty(newOrderNo) || string.IsNullOrEmpty(oldOrderNo))
			{
				return string.Empty;
			}

			// Order numbers of different lengths cannot be merged by position, so the old one is
			// kept unchanged.
			if(oldOrderNo.Length != newOrderNo.Length)
			{
				return oldOrderNo;
			}

			var strOutputOption = new char[oldOrderNo.Length];

			for(var i = 0; i < oldOrderNo.Length; i++)
			{
				var charInOldOption = oldOrderNo[i];
				var charInNewOption = newOrderNo[i];

				// A '?' in the new order number keeps the old character at that position; for
				// example old "1AB23" and new "1?C?4" give "1AC24".
				if(charInNewOption == '?')
				{
					strOutputOption[i] = charInOldOption;
				}
				else
				{
					strOutputOption[i] = charInNewOption;
				}
			}

			return new string(strOutputOption);
		}
	}
}
