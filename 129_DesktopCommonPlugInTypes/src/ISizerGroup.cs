/*
 * Describes a sizer group type by the TypeId that ProjectTreeExtensions compares with Guids4Plugin
 * ids, plus its tree commands, settable services and plugin modules.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Cyravex.Plugin;

namespace Desktop.Common.PlugIn.Types;

public interface ISizerGroup
{
    IEnumerable<IProjectTreeCommand> Commands { get; }

    Guid TypeId { get; }

    INameService NameService { get; set; }

    INavigationService NavigationService { get; set; }

    ISizerPluginPopUpService PopupService { get; set; }

    void SetModules(params PluginModule[] devicePropertiesWithContent);
}
