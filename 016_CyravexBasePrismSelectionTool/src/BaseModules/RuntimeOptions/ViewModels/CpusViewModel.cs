/*
 * Declares a view model for CPU options that adds nothing to OptionsSelectorViewModel. Its
 * parameterless constructor is empty, so all of its state and behavior come from the base class.
 */
using Cyravex.Business.SelectionTool;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.ServiceLocation;
using Cyravex.Base.Services;
using Cyravex.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;
using Cyravex.Base.Locale;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels
{
    public class CpusViewModel : OptionsSelectorViewModel
    {
        public CpusViewModel()
        {
        }
    }
}
