// IDesktopNewsPopUpService: the interface that DesktopNewsPopUpService implements and its callers use (missing from the first commit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.Prism.SelectionTool.Popups.Presenter;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Web;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.TstCloud.Business;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public interface IDesktopNewsPopUpService
{

}
