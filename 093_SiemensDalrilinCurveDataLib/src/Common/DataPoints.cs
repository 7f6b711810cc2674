/*
 * Holds paired X and Y lists and finds the X whose Y is nearest to a given value. It throws
 * InvalidOperationException on null or empty lists, or on lists of different lengths.
 */
namespace Siemens.Dalrilin.CurveDataLib.Common;

public class DataPoints
{
    public IList<double> Ex { get; set; } = new List<double>();
    public IList<double> Ey { get; set; } = new List<double>();

    public double Get_X_Value_At_Closest_Y_Value(double searchedValue)
    {
        if ((Ey == null) || (Ey.Count == 0))
        {
            throw new InvalidOperationException("Ey not initialized");
        }

        if ((Ex == null) || (Ex.Count == 0))
        {
            throw new InvalidOperationException("Ex not initialized");
        }

        if (Ex.Count != Ey.Count)
        {
            throw new InvalidOperationException("Arrays have a different length");
        }

        var searchedY = Get_Closest_Value_From_Ey(searchedValue);
        // IndexOf returns the first position of that Y, so duplicate Y values map to the earliest
        // X.
        var searchedX = Ey.IndexOf(searchedY);

        return Ex[searchedX];
    }

    public double Get_Closest_Value_From_Ey(double searchedValue)
    {
        if ((Ey == null) || (Ey.Count == 0))
        {
            throw new InvalidOperationException("Ey not initialized");
        }

        // On a tie the later value wins: Ey [1, 3, 5] searched for 4 gives 5.
        return Ey.Aggregate((x, y) => Math.Abs(x - searchedValue) < Math.Abs(y - searchedValue) ? x : y);
    }
}
