/*
 * Wraps one Device as a chooser entry, together with the Project and ConfiguratorCore passed in
 * when it is built. IsEnabled asks the core for network compatible articles each time it is read,
 * and ToolTipText picks one of two text ids based on that result, then resolves it through the
 * locale text component. Reset clears the device, the project and both stored references, so
 * IsEnabled and ToolTipText may only be read before Reset.
 */
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.SelectionTool.Controls.Xaml;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
	/// <summary>
	/// Represents an item for the chooser.
	/// </summary>
	[DebuggerDisplay("Device={Device}, ImageContent={ImageContent}, IsSelected={IsSelected}")]
	public class ChooserValueObject
	{
		#region Fields

		private ConfiguratorCore _configuratorCore;
		private ITextAppComponent _textAppComponent;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ChooserValueObject" /> class.
		/// </summary>
		/// <param name="device">The device.</param>
		public ChooserValueObject(Device device, Project project, ConfiguratorCore configuratorCore)
		{
			Device = device;
			Project = project;
			_configuratorCore = configuratorCore;
			// ToolTipText uses the text component stored here, not the core's LocaleText at the
			// time of the call.
			_textAppComponent = configuratorCore.LocaleText;
		}

		#endregion

		#region Properties

		public Device Device { get; private set; }

		public List<System.Tuple<XElement, IEnumerable<XamlRendererCustomizeProperty>>> ImageContents { get; private set; }

		public IEnumerable<string> ImagePaths { get; private set; }

		public bool IsEnabled
		{
			get
			{

				// This is recomputed on every read. It is true when the core returns at least one
				// network compatible article for Device, and Any stops at the first one.
				return _configuratorCore.GetNetworkCompatibleArticles(Device).Any();
			}
		}

		public bool IsSelected { get; set; }

		/// <summary>
		/// Gets the project that is active when this chooser value object was instanated.
		/// </summary>
		public Project Project { get; private set; }

		public string ToolTipText
		{
			get
			{
				// An enabled entry gets the NetworkingViewer text id, and a disabled one gets the
				// Network text id.
				var textId = IsEnabled ? "NetworkingViewer.DeviceChooser.ToolTip" : "Network.DeviceChosser.ToolTip";
				return _textAppComponent.GetText(textId);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// This clears all four members to their defaults. IsEnabled and ToolTipText depend on the
		/// cleared core and text component.
		/// </summary>
		public void Reset()
		{
			Device = default(Device);
			Project = default(Project);
			_textAppComponent = default(ITextAppComponent);
			_configuratorCore = default(ConfiguratorCore);
		}

		#endregion
	}
}
