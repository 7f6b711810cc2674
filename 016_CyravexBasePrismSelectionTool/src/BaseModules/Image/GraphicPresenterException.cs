/*
 * Exception for graphic presenter failures, with constructors that pass message and cause to
 * System.Exception.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image {
	public class GraphicPresenterException: System.Exception {

		public GraphicPresenterException() : base() { }

		public GraphicPresenterException(string message) : base(message) { }

		/// <summary>
		/// Keeps the causing exception as InnerException for tracing.
		/// </summary>
		public GraphicPresenterException(string message, System.Exception inner) : base(message, inner) { }

	}
}
