/*
 * Static helpers for the configuration wizard: typed reads of named properties on IBusinessObject
 * instances, process-wide events that carry wizard notifications, and a shared cache mapping
 * business objects to product definition graphs. Most Get methods pass a fixed property key to
 * PropertyBoolValue or PropertyStringValue, which turn missing or wrongly typed values into false
 * or an empty string. Each Raise method invokes its event only when it has subscribers. Because
 * the events and the cache are static, their state outlives any single wizard and is cleared
 * piecewise through CleanHelper and RemoveDeviceFamiliesProductDefinitionGraphs.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Graph;
using Cyravex.XGraph;

#endregion

namespace Cyravex.Talnedor.Product.ConfigurationWizard.Core
{
    public static class ConfigurationWizardHelper
    {
        private static Dictionary<IBusinessObject, IXGraph> _productDefinitionGraphMappings;

        #region Fields

        /// <summary>
        /// Created on first access and then shared by every caller in the process; keys compare
        /// with the dictionary's default equality comparer.
        /// </summary>
        internal static Dictionary<IBusinessObject, IXGraph> ProductDefinitionGraphMappings
        {
            get { return _productDefinitionGraphMappings ?? (_productDefinitionGraphMappings = new Dictionary<IBusinessObject, IXGraph>()); }
        }

        #endregion Fields

        /// <summary>
        /// Called when [close add information].
        /// </summary>
        public static event Action<ConfigurationWizardConstants.AdditionalInfoTypes, object> CloseAdditionalInfo;

        /// <summary>
        /// Counterpart of CloseAdditionalInfo, raised through RaiseOpenAdditionalInfo with an info
        /// type and a payload.
        /// </summary>
        public static event Action<ConfigurationWizardConstants.AdditionalInfoTypes, object> OpenAdditionalInfo;

        /// <summary>
        /// Occurs when [option value changed].
        /// </summary>
        public static event Action<IBusinessObject> OptionValueChanged;

        /// <summary>
        /// Not cleared by CleanHelper, so its subscribers stay attached across clean-ups.
        /// </summary>
        public static event Action<string> DeviceFamilyChanged;

        #region Public Methods

        /// <summary>
        /// Drops every handler of the option-changed and additional-info events by assigning null,
        /// which a static event allows from inside its declaring class.
        /// </summary>
        public static void CleanHelper()
        {
            OptionValueChanged = null;
            CloseAdditionalInfo = null;
            OpenAdditionalInfo = null;
        }

        public static bool GetActivStatus(IBusinessObject businessObject)
        {
            return PropertyBoolValue(businessObject, "Active");
        }

        public static string GetDescription(IBusinessObject businessObject)
        {
            return PropertyStringValue(businessObject, "Description");
        }

        public static bool GetHiddenStatus(IBusinessObject businessObject)
        {
            return PropertyBoolValue(businessObject, "IsHidden");
        }

        public static string GetIconType(IBusinessObject businessObject)
        {
            return PropertyStringValue(businessObject, "IconType");
        }

        public static string GetOptionValue(IBusinessObject businessObject)
        {
            return PropertyStringValue(businessObject, "Value");
        }

        /// <summary>
        /// A concrete option value answers with its own Selected flag. Without one, the wizard
        /// service fetches the parent list's values. The result is true when none of them is
        /// selected, and also true when the list is null or empty. Example: values selected false,
        /// false give true; false, true give false.
        /// </summary>
        public static bool GetOptionValueSelectionState(ConfigurationWizardModel configurationWizardModel,
            IBusinessObject optionListValue, IBusinessObject parentOptionList)
        {
            if (optionListValue != null)
            {
                return GetSelectedStatus(optionListValue);
            }

            var optionListValues = configurationWizardModel.ConfigurationWizardService
                .GetListValues(configurationWizardModel.ProductDefinitionGraph, parentOptionList)?.ToList();

            if (optionListValues != null && optionListValues.Any())
            {
                return optionListValues.All(optionValue => !GetSelectedStatus(optionValue));
            }

            return true;
        }

        /// <summary>
        /// Returns the current Selected status.
        /// </summary>
        /// <param name="businessObject">The business object.</param>
        /// <returns><c>true</c> if [is selected]; otherwise, <c>false</c>.</returns>
        public static bool GetSelectedStatus(IBusinessObject businessObject)
        {
            return PropertyBoolValue(businessObject, "Selected");
        }

        public static string GetSelectionMode(IBusinessObject businessObject)
        {
            return PropertyStringValue(businessObject, "SelectionMode");
        }

        /// <summary>
        /// Returns the current state Status.
        /// </summary>
        /// <param name="businessObject">The business object.</param>
        /// <returns>State status text.</returns>
        public static string GetStatus(IBusinessObject businessObject)
        {
            // Unlike the other getters, this calls ToString directly, so it requires a non-null
            // businessObject and a non-null Status value.
            return businessObject.GetProperty("Status").ToString();
        }

        public static bool GetVisibleStatus(IBusinessObject businessObject)
        {
            return PropertyBoolValue(businessObject, "Visible");
        }

        /// <summary>
        /// Only a boxed bool counts; null, a string such as "true" or any other type gives false. A
        /// null object throws, and an empty key also throws ArgumentNullException.
        /// </summary>
        public static bool PropertyBoolValue(IBusinessObject businessObject, string propertyKey)
        {
            ArgumentNullException.ThrowIfNull(businessObject);
            if (string.IsNullOrEmpty(propertyKey))
            {
                throw new ArgumentNullException("propertyKey");
            }
            var propValue = businessObject.GetProperty(propertyKey);
            return propValue is bool && (bool)propValue;
        }

        /// <summary>
        /// Requires an exact boxed double: a boxed int 5 or a float yields 0, as does null.
        /// </summary>
        public static double PropertyDoubleValue(IBusinessObject businessObject, string propertyKey)
        {
            ArgumentNullException.ThrowIfNull(businessObject);
            if (string.IsNullOrEmpty(propertyKey))
            {
                throw new ArgumentNullException("propertyKey");
            }
            var propValue = businessObject.GetProperty(propertyKey);
            return propValue is double ? (double)propValue : 0;
        }

        /// <summary>
        /// Any non-null value is converted with ToString, so a boxed double comes back formatted in
        /// the current culture; null gives an empty string.
        /// </summary>
        public static string PropertyStringValue(IBusinessObject businessObject, string propertyKey)
        {
            ArgumentNullException.ThrowIfNull(businessObject);
            if (string.IsNullOrEmpty(propertyKey)) throw new ArgumentNullException("propertyKey");
            var propValue = businessObject.GetProperty(propertyKey);
            return propValue != null ? propValue.ToString() : string.Empty;
        }

        /// <summary>
        /// information defaults to null; with no subscribers, nothing happens.
        /// </summary>
        public static void RaiseCloseAdditionalInfo(ConfigurationWizardConstants.AdditionalInfoTypes infoType, object information = null)
        {
            if (CloseAdditionalInfo != null) CloseAdditionalInfo(infoType, information);
        }

        public static void RaiseOpenAdditionalInfo(ConfigurationWizardConstants.AdditionalInfoTypes infoType, object information)
        {
            if (OpenAdditionalInfo != null) OpenAdditionalInfo(infoType, information);
        }

        public static void RaiseOptionChanged(IBusinessObject businessObject)
        {
            if (OptionValueChanged != null) OptionValueChanged(businessObject);
        }

        public static void RaiseDeviceFamilyChanged(string newDeviceFamily)
        {
            if (DeviceFamilyChanged != null) DeviceFamilyChanged(newDeviceFamily);
        }

        /// <summary>
        /// Keys are copied to a list first, because removing entries while enumerating the
        /// dictionary's key collection would throw. Only IProductFamily keys are removed; other
        /// cached graphs stay.
        /// </summary>
        public static void RemoveDeviceFamiliesProductDefinitionGraphs()
        {
            var productFamilyKeys = ProductDefinitionGraphMappings.Keys.Where(key => key is IProductFamily).ToList();
            foreach (var key in productFamilyKeys)
            {
                ProductDefinitionGraphMappings.Remove(key);
            }
        }

        #endregion Public Methods
    }
}
