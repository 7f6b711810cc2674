namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Properties
{
	using Cyravex.Business.SelectionTool.Plugin;
	using Cyravex.Business.SelectionTool.Services;
	using Cyravex.Text;
	using Cyravex.Windows.Prism.Popup;

	/// <summary>
	/// Wrapper for services for the module props service.
	/// </summary>
	public interface ICpuAssistantPropertyServiceWrapper
	{
		/// <summary>
		/// Gets the product service.
		/// </summary>
		/// <value>The product service.</value>
		IProductService ProductService { get; }

		/// <summary>
		/// Gets the popup service.
		/// </summary>
		/// <value>The popup service.</value>
		IPopupService PopupService { get; }

		/// <summary>
		/// Gets the program text provider.
		/// </summary>
		/// <value>The program text provider.</value>
		ITextProvider<string> ProgramTextProvider { get; }

		/// <summary>
		/// Gets the motion control accessor provider.
		/// </summary>
		/// <value>The motion control accessor provider.</value>
		IMotionControlAccessorProvider MotionControlAccessorProvider { get; }

		/// <summary>
		/// Changes the property of the cpu programmatically.
		/// </summary>
		/// <param name="propertyName">Property name to change.</param>
		/// <param name="value">New value.</param>
		void ChangeProperty(string propertyName, object value);
	}
}
