/*
 * Helpers that build a curve file name from a model and drop points that break strictly rising X
 * order, editing the given lists in place.
 */
using Siemens.Dalrilin.CurveDataLib.Model;

namespace Siemens.Dalrilin.CurveDataLib.Common;

public static class CurveDataLibHelper 
{
    public static string GetFileName(CurveFileModel model)
    {
        if (model == null) 
        {
            throw new ArgumentNullException(nameof(model));
        }

        var generator = new CurveDataFilenameBuilder();
        return generator.CreateFilename(model);

    }

    public static bool FixErrorsInCurve(DataPoints curve)
    {
        if ((curve?.Ex == null) || (curve.Ey == null))
        {
            return false;
        }

        var wasOneFixed = false;
        for (var i = 0; i < (Math.Min(curve.Ex.Count, curve.Ey.Count) - 1); i++)
        {

            // Removing the next point and stepping back compares the same point with its new
            // successor, and the loop bound is recalculated as the lists shrink. Ex [1, 3, 2, 4]
            // becomes [1, 3, 4] and returns true.
            if (curve.Ex[i] >= curve.Ex[i + 1])
            {
                curve.Ex.RemoveAt(i + 1);
                curve.Ey.RemoveAt(i + 1);
                i--;
                wasOneFixed = true;
            }
        }

        return wasOneFixed;

    }
}
