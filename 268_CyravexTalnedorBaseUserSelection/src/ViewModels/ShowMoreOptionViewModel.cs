/*
 * Option view model whose texts and images live in a UserSelectionImagesWithDescription object,
 * with its four properties reading and writing straight through to it. Refresh replaces that
 * object with what RefreshOptionImagesWithTexts returns for the option name, passing RefreshOption
 * as a callback, then raises all property changes. Reset likewise keeps the object returned by
 * ResetOption. Option exposes the current object to callers of the base type.
 */
using System;
using System.Collections.Generic;

using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    public class ShowMoreOptionViewModel : OptionalValueViewModelBase
    {
        private readonly string _optionName;
        /// <summary>
        /// Starts with an empty object so the pass-through properties work before the first
        /// Refresh.
        /// </summary>
        private UserSelectionImagesWithDescription _optionModel = new UserSelectionImagesWithDescription();

        public ShowMoreOptionViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string optionName)
            : base(core, compositionModel)
        {
            _optionName = optionName;
        }

        public string VisibleText
        {
            set => _optionModel.VisibleDescription = value;
            get => _optionModel.VisibleDescription;
        }

        public IList<Tuple<string, string>> ImagesWithDescription
        {
            set => _optionModel.ImagesWithDescription = value;
            get => _optionModel.ImagesWithDescription;
        }

        public string AdditionalTextsHeader
        {
            set => _optionModel.AdditionalTextsHeader = value;
            get => _optionModel.AdditionalTextsHeader;
        }

        public IList<string> AdditionalTexts
        {
            set => _optionModel.AdditionalTexts = value;
            get => _optionModel.AdditionalTexts;
        }

        public override void Refresh()
        {
            base.Refresh();

            // The model object may be replaced here, so bindings must be told to re-read through
            // the new one, which the following call does.
            _optionModel = RefreshOptionImagesWithTexts(_optionModel, _optionName, RefreshOption);

            RefreshOption(null, null);
        }

        private void RefreshOption(object sender, ObjectChangedEventArgs e)
        {
            // Raises all property changes at once, since any part of the option model may have
            // changed.
            RaisePropertiesChanged();
        }

        public override void Reset()
        {
            // ResetOption must hand back a UserSelectionImagesWithDescription, or the cast throws.
            _optionModel = (UserSelectionImagesWithDescription)ResetOption(_optionModel, RefreshOption);

            base.Reset();
        }

        public override UserSelectionConfiguratorOptionalValueBase Option
        {
            get
            {
                return _optionModel;
            }
        }
    }
}
