/*
 * Holds a position as nullable Left and Top. The constructor sets both, while a default instance
 * leaves both null.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
	public struct GloablePosition
	{
		#region Public Fields

		public double? Left;
		public double? Top;

		#endregion Public Fields

		#region Public Constructors

		public GloablePosition(double left, double top)
		{
			this.Left = left;
			this.Top = top;
		}

		#endregion Public Constructors
	}
}
