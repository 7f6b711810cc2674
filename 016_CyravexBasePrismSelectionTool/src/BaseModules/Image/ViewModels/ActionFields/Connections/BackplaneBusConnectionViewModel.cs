/*
 * Draws a backplane bus link between two action fields as path markup of move and line commands,
 * using a plain bracket, a next-rack route or a BA-send route. The constructor subscribes to both
 * fields' position changes. Each change calls Resize, which rebuilds PathData from current
 * positions, and Dispose removes both subscriptions.
 */
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Fields;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Connections;

internal class BackplaneBusConnectionViewModel : ActionConnectionViewModel
{
	/// <summary>
	/// Routes drop HorizontalLineMargin below a field's YRelative; NextRackVericalLine adds extra
	/// drop and also fixes the side run at x 20.
	/// </summary>
	public const int HorizontalLineMargin = 120;
	public const int NextRackVericalLine = 20;

	private readonly bool _isNextRackConnection;
	private readonly bool _isBaSendConnection;

	private ActionFieldViewModel? _leftConnection;
	private ActionFieldViewModel? _rightConnection;

	public BackplaneBusConnectionViewModel(ActionFieldMetaInfo metaInfo,
	                                       ActionFieldViewModel leftConnection,
	                                       ActionFieldViewModel rightConnection,
	                                       bool isNextRackConnection = false,
	                                       bool isBaSendConnection = false) : base(metaInfo)
	{
		_isNextRackConnection = isNextRackConnection;
		_isBaSendConnection = isBaSendConnection;

		// With both flags set the constructor stops here: no fields are stored, no events are
		// subscribed and PathData is never built.
		if (_isBaSendConnection && _isNextRackConnection)
		{
			return;
		}

		_leftConnection = leftConnection;
		_leftConnection.RelativePositionChanged += OnActionFieldPositionChanged;

		_rightConnection = rightConnection;
		_rightConnection.RelativePositionChanged += OnActionFieldPositionChanged;

		DefineActionConnectionProperties();
	}

	protected sealed override void DefineActionConnectionProperties()
	{
		ConnectionBackground = "#05D737";

		// Each end sits at its field's horizontal centre, e.g. XRelative 100 with Width 40 gives
		// 120.
		var xStart = _leftConnection!.XRelative + _leftConnection.Width / 2.0;
		var xEnd = _rightConnection!.XRelative + _rightConnection.Width / 2.0;

		if (_isNextRackConnection)
		{
			// Next-rack route, e.g. left at (120,0) and right at (60,300): down to 140, left to x
			// 20, down to 420, across to x 60, up to 300.
			PathData = string.Format("M {0},{1} L {0},{2} L {3},{2} L {3},{4} L {5},{4} L {5},{6}",
			                         xStart.ToString(CultureInfo.InvariantCulture), // 0
			                         _leftConnection!.YRelative.ToString(CultureInfo.InvariantCulture), // 1
			                         (_leftConnection.YRelative + HorizontalLineMargin + NextRackVericalLine)
				                         .ToString(CultureInfo.InvariantCulture),
			                         NextRackVericalLine.ToString(CultureInfo.InvariantCulture), // 3
			                         (_rightConnection!.YRelative + HorizontalLineMargin).ToString(CultureInfo.InvariantCulture),
			                         xEnd.ToString(CultureInfo.InvariantCulture), // 5
			                         _rightConnection.YRelative.ToString(CultureInfo.InvariantCulture)); // 6
		}
		else if (_isBaSendConnection)
		{
			// For example, right YRelative 1000 and Height 50 give 1000 - 550 - 50 - 30 = 370.
			var baSendVerticalLine = _rightConnection!.YRelative - 550 - _rightConnection.Height - 30;

			// BA-send route: from the right field down 120, to x 20, to that height, across to
			// xStart and on to the left field's YRelative.
			PathData = string.Format("M {0},{1} L {0}, {2} L {3},{2} L {3},{4} L {5},{4} L {5},{6}",
			                         xEnd.ToString(CultureInfo.InvariantCulture), // 0
			                         _rightConnection!.YRelative.ToString(CultureInfo.InvariantCulture), // 1
			                         (_rightConnection.YRelative + HorizontalLineMargin)
				                         .ToString(CultureInfo.InvariantCulture),
			                         NextRackVericalLine.ToString(CultureInfo.InvariantCulture), // 3
			                         baSendVerticalLine.ToString(CultureInfo.InvariantCulture),
			                         xStart.ToString(CultureInfo.InvariantCulture), // 5
			                         _leftConnection!.YRelative.ToString(CultureInfo.InvariantCulture)); // 6
		}
		else
		{
			// Plain bracket: down 120 from the left field, across to xEnd (the sum equals xEnd),
			// then back up to the left field's YRelative; the right field's Y is unused.
			PathData = string.Format("M {0},{1} L {0},{2} L {3},{2} L {3},{1}",
			                         xStart.ToString(CultureInfo.InvariantCulture),
			                         _leftConnection!.YRelative.ToString(CultureInfo.InvariantCulture),
			                         (_leftConnection.YRelative + HorizontalLineMargin).ToString(CultureInfo.InvariantCulture),
			                         (_leftConnection.XRelative + (xEnd - _leftConnection.XRelative)).ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// Unhooking both handlers stops redraws and releases the fields' references to this object.
	/// </summary>
	public override void Dispose()
	{
		base.Dispose();

		if (_leftConnection is not null)
		{
			_leftConnection.RelativePositionChanged -= OnActionFieldPositionChanged;
		}
		_leftConnection = null;

		if (_rightConnection is not null)
		{
			_rightConnection.RelativePositionChanged -= OnActionFieldPositionChanged;
		}
		_rightConnection = null;
	}

	private void OnActionFieldPositionChanged(ActionFieldViewModel? actionField)
	{
		// A null sender is ignored; any other position change redraws the whole path.
		if (actionField is null)
		{
			return;
		}

		Resize();
	}

	internal override void Resize()
	{
		DefineActionConnectionProperties();
	}
}
