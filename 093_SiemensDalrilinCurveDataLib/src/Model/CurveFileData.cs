/*
 * Wraps curve points; the path constructor loads a CurveData and keeps it only when IsOk,
 * otherwise Points stays null.
 */
using Siemens.Dalrilin.CurveDataLib.Common;

namespace Siemens.Dalrilin.CurveDataLib.Model
{
	public class CurveFileData
	{
		public DataPoints? Points
		{
			get;
			set;
		}

		public CurveFileData()
		{
		}

		public CurveFileData(string fullpath)
		{
			CurveData curveData = new();
			curveData.Init(fullpath);

			if (curveData.IsOk)
			{
				this.Points = curveData;
			}
		}
	}
}
