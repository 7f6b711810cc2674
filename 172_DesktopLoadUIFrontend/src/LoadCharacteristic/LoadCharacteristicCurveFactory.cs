/*
 * Converts a dictionary of named point collections into chart PointSeries. Each key is translated
 * into a UI text id, and that id does two jobs: it picks the series Kind (line or symbol style)
 * and becomes the series Id. All series go on axis "Y0". A null dictionary yields an empty list,
 * and keys that match no CharacteristicCurve name get an empty Id and Kind.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Ui.Controls;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Load.UI.Frontend.LoadCharacteristic
{
    /// <summary>
    /// Die Factory zum Erstellen der Kurvenserie der Lastkennlinie.
    /// </summary>
    public static class LoadCharacteristicCurveFactory
    {
        /// <summary>
        /// Erstellt die Kurvenserie der Lastkennlinie.
        /// </summary>
        /// <param name="curveData">Die Kurvendaten. </param>
        /// <returns>Die Kurvenserie der Lastkennlinie.</returns>
        public static IList<PointSeries> CreateSeries(Dictionary<string, ICollection<CurvePoint2D>> curveData)
        {
            var retVal = new List<PointSeries>();

            // With null input the caller receives an empty list, never null.
            if (curveData == null)
            {
                return retVal;
            }

            // One series is produced per dictionary entry, in the dictionary's enumeration order.
            foreach (var curveDataSeries in curveData)
            {
                // Keys are compared after mapping. An unknown key maps to an empty string, which
                // equals none of the four known ids, so all four flags stay false.
                var isBaseLoad = GetUITextForCharacteristicCurveType(curveDataSeries.Key).Equals(GetUITextForCharacteristicCurveType(nameof(CharacteristicCurve.BaseLoadCharacteristic)));
                var isOverLoad = GetUITextForCharacteristicCurveType(curveDataSeries.Key).Equals(GetUITextForCharacteristicCurveType(nameof(CharacteristicCurve.OverloadCharacteristic)));
                var isBaseLoadPoint = GetUITextForCharacteristicCurveType(curveDataSeries.Key).Equals(GetUITextForCharacteristicCurveType(nameof(CharacteristicCurve.BaseLoadPoints)));
                var isOverloadPoint = GetUITextForCharacteristicCurveType(curveDataSeries.Key).Equals(GetUITextForCharacteristicCurveType(nameof(CharacteristicCurve.OverloadPoints)));
                
                // An unknown key keeps this empty Kind.
                var curveType = string.Empty;

                if (isBaseLoad)
                {
                    // A base load curve with three points becomes "BlueConnected", while one with
                    // a single point becomes "BluePoint", since one point cannot form a line.
                    curveType = curveDataSeries.Value.Count > 1 ? "BlueConnected" : "BluePoint";
                }
                if (isOverLoad)
                {
                    curveType = curveDataSeries.Value.Count > 1 ? "GreenDashed" : "GreenPoint";
                }
                if (isBaseLoadPoint)
                {
                    // Point sets are always drawn as crosses, whatever their count.
                    curveType = "BlueCross";
                }
                if (isOverloadPoint)
                {
                    curveType = "GreenCross";
                }


                // For key "BaseLoadPoints" the Id is "ID_Curve_BaseLoadPoints", which matches the
                // Y axis label key in LoadCharacteristicCurveCreator. Points is a deferred Select
                // and is only enumerated when the chart reads it.
                var series = new PointSeries
                {
                    Id = GetUITextForCharacteristicCurveType(curveDataSeries.Key),
                    AssociatedAxis = "Y0",
                    Kind = curveType,
                    IsVisible = true,
                    Points = curveDataSeries.Value.Select(p => new DataPoint(p.X, p.Y)),
                };

                retVal.Add(series);
            }

            return retVal;
        }

        /// <summary>
        /// Gibt die UI-SchlüsselID für den Kurventyp.
        /// </summary>
        /// <param name="curveType">Der Kurventyp.</param>
        /// <returns>Die UI-SchlüsselID.</returns>
        private static string GetUITextForCharacteristicCurveType(string curveType)
        {
            // A null or unrecognised name returns this empty string.
            string retVal = string.Empty;

            // Separate ifs rather than else-if. The four enum names differ, so at most one branch
            // can match.
            if (CharacteristicCurve.BaseLoadCharacteristic.ToString().Equals(curveType))
            {
                retVal = "ID_Curve_BaseLoad";
            }
            if (CharacteristicCurve.OverloadCharacteristic.ToString().Equals(curveType))
            {
                retVal = "ID_Curve_OverLoad";
            }
            if (CharacteristicCurve.BaseLoadPoints.ToString().Equals(curveType))
            {
                retVal = "ID_Curve_BaseLoadPoints";
            }
            if (CharacteristicCurve.OverloadPoints.ToString().Equals(curveType))
            {
                retVal = "ID_Curve_OverloadPoints";
            }

            return retVal;
        }
    }
}
