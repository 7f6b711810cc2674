/*
 * Exposes the configurable-link data, including a language-specific help page URI, for the
 * selected base type of the DC link's first line module. Initialize computes it and registers for
 * that module's selected-configuration-changed notification. Each Notify recomputes it, and every
 * assignment raises ConfigurableLinkChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.Help;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers
{
  public class LineModuleProtectiveDevicesController : IController, IChangeNotifiable
  {
    #region Fields

    private ConfigurableLinkData _configurableLink;
    private readonly ILineModuleData _lineModule;
    private readonly ISizerGlobalization _globalization;
    private readonly IChangeObserver _changeObserver;
    private readonly IReadOnlyDCLink _dcLink;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public LineModuleProtectiveDevicesController(IChangeObserver changeObserver, IReadOnlyDCLink dcLink, ILineModuleDataFactory lineModuleDataFactory, ISizerGlobalization globalization)
    {
      // The line-module data is fetched once here and reused for every later lookup.
      _lineModule = lineModuleDataFactory.GetLineModuleData();
      _changeObserver = changeObserver;
      _dcLink = dcLink;
      _globalization = globalization;
    }

    #endregion

    #region Interface implementations

    /// <summary>
    /// Initialize
    /// </summary>
    public void Initialize()
    {
      UpdateConfigurableLink();
      var lineModule = _dcLink.GetLineModules().FirstOrDefault();
      if (lineModule != null)
      {
        // Registration happens only if a line module exists at initialization; one added later
        // triggers no updates.
        _changeObserver.Register(this, lineModule.Id, new HashSet<int> { (int)LineModuleNotifications.LineModule_SelectedConfigurationChanged });
      }
    }

    /// <summary>
    /// DeInitialize
    /// </summary>
    public void Deinitialize()
    {
      // Removes every registration of this instance, so Notify is not called again after
      // deinitialization.
      _changeObserver.UnRegisterAll(this);
    }

    #endregion

    #region Events

    public event EventHandler ConfigurableLinkChanged;

    #endregion

    #region Properties

    public ConfigurableLinkData ConfigurableLink
    {
      get => _configurableLink;
      set
      {
        _configurableLink = value;
        // Raised on every set, including null or an unchanged value.
        ConfigurableLinkChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    #endregion

    #region Methods

    private void UpdateConfigurableLink()
    {
      // With no line modules, the order number passed on is null.
      var selectedBaseTypeOrderNumber = _dcLink.GetLineModules()?.FirstOrDefault()?.GetSelectedBaseTypeOrderNumber();
      if (!_lineModule.TryGetConfigurableLinkData(selectedBaseTypeOrderNumber, out var configurableLink))
      {
        // On a failed lookup, listeners are still notified, and the link becomes null.
        ConfigurableLink = null;
        return;
      }

      // Only the URI is transformed; the other fields are copied into a new instance.
      ConfigurableLink = new ConfigurableLinkData(configurableLink.SeriesId, configurableLink.ProductId, configurableLink.HelpPageText, FormatHelpPageUri(configurableLink.HelpPageUri));
    }

    /// <summary>
    /// Formats the help page URI with the corresponding language-specific entries.
    /// </summary>
    /// <param name="uri">Raw URI to format.</param>
    /// <returns>Formatted URI.</returns>
    private string FormatHelpPageUri(string uri)
    {
      if (string.IsNullOrEmpty(uri))
      {
        return string.Empty;
      }

      var twoLetterOfLanguage = _globalization.GetCurrentCulture().TwoLetterISOLanguageName;
      // With a German current culture, "…/%lang%/page" becomes "…/de/page"; a URI without the
      // placeholder is returned unchanged.
      return uri.Replace("%lang%", twoLetterOfLanguage);
    }

    /// <summary>
    /// Notify
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
      // Recomputes on any notification set, without inspecting its contents.
      UpdateConfigurableLink();
    }

    Type IChangeNotifiable.GetType()
    {
      return GetType();
    }

    #endregion
  }
}
