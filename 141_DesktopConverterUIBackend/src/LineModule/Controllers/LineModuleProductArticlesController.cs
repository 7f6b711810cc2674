using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers
{
  /// <summary>
  /// Tracks the product articles of one line module in a DC link.
  /// </summary>
  public class LineModuleProductArticlesController : BaseProductArticlesController
  {
    private readonly IDCLink _dcLink;
    private readonly ILineModule _lineModule;

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="LineModuleProductArticlesController"/> class.
    /// </summary>
    /// <param name="changeObserver">The change observer.</param>
    /// <param name="dcLink">The dc link</param>
    /// <param name="lineModule">The line module.</param>
    public LineModuleProductArticlesController(IChangeObserver changeObserver, IDCLink dcLink, ILineModule lineModule) : base(changeObserver, null)
    {
      // The base receives null, so the device is registered here through RegisterForDeviceEvents
      // instead.
      _dcLink = dcLink;
      _lineModule = lineModule;
    }

    #endregion Constructor

    #region Methods

    /// <summary>
    /// Deinitializes this instance.
    /// </summary>
    public override void Deinitialize()
    {
      base.Deinitialize();
      // Unregistering after the base teardown keeps device events from reaching a half-torn-down
      // controller.
      UnRegisterFromDeviceEvents();
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public override void Initialize()
    {
      var lineModule = _lineModule;

      // Without a DC link nothing is registered or filled in, and Deinitialize still runs its
      // unregistration.
      if (_dcLink == null)
      {
        return;
      }

      if (lineModule != null)
      {
        RegisterForDeviceEvents(lineModule);
      }

      // Runs even when no line module is set, so the articles are filled in once at start.
      UpdateCompleteProductArticlesInformations();
    }

    #endregion
  }
}
