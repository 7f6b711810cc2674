/*
 * Row header of a technical comparison table. It resolves its technical text id to localized text
 * through the wizard model's service once, at construction, and returns that text from ToString.
 * When built from an ITechnicalStructureObject, it also exposes whether the row is a header and
 * its indentation level, which the background and padding converters read from grid cells. Dispose
 * drops the text, the model and the structure object.
 */
using System;
using Cyravex.Base.Services;
using Cyravex.Business.ValueObjects;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.Core.TechnicalCompare
{
    public class TechnicalCompareRowHeader : IDisposable
    {
        private readonly string _textId;
        private ConfigurationWizardModel _configurationWizardModel;
        private string _languageSpecificText;
        private ITechnicalStructureObject _technicalStructureObject;

        public TechnicalCompareRowHeader(string textId, ConfigurationWizardModel configurationWizardModel)
        {
            _configurationWizardModel = configurationWizardModel;
            _textId = textId;
            GetLanguageSpecificText();
        }

        /// <summary>
        /// The chained constructor looks up the text before _technicalStructureObject is assigned,
        /// so GetLanguageSpecificText cannot depend on that field.
        /// </summary>
        public TechnicalCompareRowHeader(ITechnicalStructureObject technicalStructureObject,
            ConfigurationWizardModel configurationWizardModel)
            : this(technicalStructureObject.Id, configurationWizardModel)
        {
            _technicalStructureObject = technicalStructureObject;
        }

        /// <summary>
        /// False for headers built from a bare text id, since they have no structure object.
        /// </summary>
        public bool IsHeaderType
        {
            get
            {
                if (_technicalStructureObject == null) return false;
                return _technicalStructureObject.Type == TechnicalStructureTypes.Header;
            }
        }

        /// <summary>
        /// 0 without a structure object, which the padding converter treats as no indentation.
        /// </summary>
        public int StructureLevel
        {
            get { return _technicalStructureObject?.Indentation ?? 0; }
        }

        /// <summary>
        /// Null when the text id was empty, and after Dispose.
        /// </summary>
        public override string ToString()
        {
            return _languageSpecificText;
        }

        public void Dispose()
        {
            _languageSpecificText = null;
            _configurationWizardModel = null;
            _technicalStructureObject = null;
        }

        private void GetLanguageSpecificText()
        {
            // An empty id skips the lookup and leaves the text null; a non-empty id requires a
            // model whose service is set.
            if (string.IsNullOrEmpty(_textId)) return;
            var text = _configurationWizardModel.ConfigurationWizardService.GetLocaleText(_textId, Cyravex.Base.Services.TextTypes.TechnicalText);
            _languageSpecificText = text;
        }
    }
}
