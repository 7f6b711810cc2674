/*
 * Holds twelve curve point lists (maximum, continuous, voltage limit and alternative continuous
 * curves, each in Dimensioning, Original and Secondary4Interpol form) and can copy them. Clone
 * gives back a holder whose lists can be changed without touching the source lists.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;

/// <summary>
///  Input class for <see cref="DEV_GetDetails4DeveloperResult"/>
/// </summary>
public class DEV_Curves4DeveloperDetails : ICloneable<DEV_Curves4DeveloperDetails>
{
	/// <summary>
	/// None of the twelve lists has an initializer, so each stays null until a caller assigns it;
	/// Clone and any reader must expect null.
	/// </summary>
	public List<CurvePoint2D> MaxCurve_Dimensioning { get; set; }
	public List<CurvePoint2D> ContinuousCurve_Dimensioning { get; set; }
	public List<CurvePoint2D> VoltageLimitCurve_Dimensioning { get; set; }
	public List<CurvePoint2D> MaxCurve_Original { get; set; }
	public List<CurvePoint2D> ContinuousCurve_Original { get; set; }
	public List<CurvePoint2D> VoltageLimitCurve_Original { get; set; }
	public List<CurvePoint2D> MaxCurve_Secondary4Interpol { get; set; }
	public List<CurvePoint2D> ContinuousCurve_Secondary4Interpol { get; set; }
	public List<CurvePoint2D> VoltageLimitCurve_Secondary4Interpol { get; set; }
	public List<CurvePoint2D> AlternativeContinuousCurve_Dimensioning { get; set; }
	public List<CurvePoint2D> AlternativeContinuousCurve_Original { get; set; }
	public List<CurvePoint2D> AlternativeContinuousCurve_Secondary4Interpol { get; set; }
	/// <inheritdoc/>
	public DEV_Curves4DeveloperDetails Clone()
	{
		// The new instance starts with every list null, so a list that is null here is left null
		// in the copy rather than turned into an empty list.
		var clone = new DEV_Curves4DeveloperDetails();
		// The null check comes before the copy because the List copy constructor throws
		// ArgumentNullException on a null source.
		if (ContinuousCurve_Dimensioning is not null)
		{
			// Copies into a new List, so adding or removing points on the clone leaves the source
			// list unchanged. The CurvePoint2D items are added as they are, and no clone is called
			// on them.
			clone.ContinuousCurve_Dimensioning = new List<CurvePoint2D>(ContinuousCurve_Dimensioning);
		}
		if (ContinuousCurve_Original is not null)
		{
			clone.ContinuousCurve_Original = new List<CurvePoint2D>(ContinuousCurve_Original);
		}
		if (ContinuousCurve_Secondary4Interpol is not null)
		{
			clone.ContinuousCurve_Secondary4Interpol = new List<CurvePoint2D>(ContinuousCurve_Secondary4Interpol);
		}
		if (MaxCurve_Dimensioning is not null)
		{
			clone.MaxCurve_Dimensioning = new List<CurvePoint2D>(MaxCurve_Dimensioning);
		}
		if (MaxCurve_Original is not null)
		{
			clone.MaxCurve_Original = new List<CurvePoint2D>(MaxCurve_Original);
		}
		if (MaxCurve_Secondary4Interpol is not null)
		{
			clone.MaxCurve_Secondary4Interpol = new List<CurvePoint2D>(MaxCurve_Secondary4Interpol);
		}
		if (VoltageLimitCurve_Dimensioning is not null)
		{
			clone.VoltageLimitCurve_Dimensioning = new List<CurvePoint2D>(VoltageLimitCurve_Dimensioning);
		}
		if (VoltageLimitCurve_Original is not null)
		{
			clone.VoltageLimitCurve_Original = new List<CurvePoint2D>(VoltageLimitCurve_Original);
		}
		if (VoltageLimitCurve_Secondary4Interpol is not null)
		{
			clone.VoltageLimitCurve_Secondary4Interpol = new List<CurvePoint2D>(VoltageLimitCurve_Secondary4Interpol);
		}
		if (AlternativeContinuousCurve_Dimensioning is not null)
		{
			clone.AlternativeContinuousCurve_Dimensioning = new List<CurvePoint2D>(AlternativeContinuousCurve_Dimensioning);
		}
		if (AlternativeContinuousCurve_Original is not null)
		{
			clone.AlternativeContinuousCurve_Original = new List<CurvePoint2D>(AlternativeContinuousCurve_Original);
		}
		if (AlternativeContinuousCurve_Secondary4Interpol is not null)
		{
			clone.AlternativeContinuousCurve_Secondary4Interpol = new List<CurvePoint2D>(AlternativeContinuousCurve_Secondary4Interpol);
		}

		// Returns the copy with all twelve lists handled. A property added to the class must also
		// be added above, or the clone will leave it null.
		return clone;
	}
}
