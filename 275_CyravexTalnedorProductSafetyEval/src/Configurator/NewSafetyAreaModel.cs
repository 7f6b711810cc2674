/*
 * Holds input for a new safety area. It starts with a localized default name, an empty description
 * and the Iec62061 standard. The setters replace null or empty input, so neither text property is
 * ever null.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator
{
    public class NewSafetyAreaModel
    {
        private readonly string _defaultSafetyAreaName;
        private string _description;
        private string _safetyAreaName;

        public NewSafetyAreaModel()
        {
            _defaultSafetyAreaName = new ProgramText("SafetyEvaluation.NewSafetyArea.DefaultName").Text;
            SafetyAreaName = _defaultSafetyAreaName;
            Description = string.Empty;
            Standard = SafetyStandard.Iec62061;
        }

        /// <summary>
        /// Null becomes an empty string, so readers never see a null description.
        /// </summary>
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                if (string.IsNullOrEmpty(_description))
                {
                    _description = string.Empty;
                }
            }
        }

        /// <summary>
        /// Null or empty restores the default name. A whitespace-only name is kept, because the
        /// check is IsNullOrEmpty.
        /// </summary>
        public string SafetyAreaName
        {
            get => _safetyAreaName;
            set
            {
                _safetyAreaName = value;
                if (string.IsNullOrEmpty(_safetyAreaName))
                {
                    _safetyAreaName = _defaultSafetyAreaName;
                }
            }
        }

        public SafetyStandard Standard { get; set; }
    }
}
