using SizerAdapter;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace MitaNia.SizerAdapter.Models
{
    /// <summary>
    /// Class for Configuration.
    /// </summary>
    /// <see cref="Siemens.Sizer.ConfigurationEngineInterface.IConfiguration" />
    internal class Configuration : IConfiguration
    {
        /// <summary>
        /// Gets the option collection.
        /// </summary>
        /// <value>
        /// The option collection list.
        /// </value>
        public IReadOnlyList<IOptionCollection> OptionCollectionList { get; private set; }

        /// <summary>
        /// Gets the configuration consequences.
        /// </summary>
        /// <value>
        /// The configuration consequence.
        /// </value>
        public IConfigurationConsequence ConfigConsequence { get; private set; }

        /// <summary>
        /// Gets the order numbers.
        /// </summary>
        /// <value>
        /// The order numbers.
        /// </value>
        public IOrderNumbers OrderNumbers { get; private set; }

        /// <summary>
        /// Gets the result state and error messages.
        /// </summary>
        /// <value>
        /// The result status.
        /// </value>
        public IResultStatus ResultStatus { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration"/> class.
        /// </summary>
        /// <param name="orderNumbers">The order numbers.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <param name="configContext">The config context.</param>
        /// <param name="staticUtils">The static utils.</param>
        public Configuration(IOrderNumbers orderNumbers, CultureInfo cultureInfo, IConfigContext? configContext, StaticUtils staticUtils)
        {
            // Resource lookups that get no culture use CurrentUICulture, so this sets the language
            // of the error texts. The change stays on the calling thread after the constructor
            // returns.
            Thread.CurrentThread.CurrentUICulture = cultureInfo;

            try
            {
                // Without a primary order number, only ResultStatus is set (NOTOK).
                // OptionCollectionList, ConfigConsequence and OrderNumbers stay null.
                if (orderNumbers != null && orderNumbers.PrimaryOrderNumber != null)
                {
                    OrderNumbers = this.buildOrderNumberForSizer(orderNumbers, staticUtils);

                    if (this.OptionCollectionList == null)
                    {
                        var optionCollectionBuilder = new OptionCollectionBuilder(staticUtils);
                        OptionCollectionList = new List<IOptionCollection> { optionCollectionBuilder.BuildOptionCollectionByOrdernumber(orderNumbers.PrimaryOrderNumber, orderNumbers.BaseTypeOrderNumber, cultureInfo, configContext) };
                    }

                    ConfigConsequence = new ConfigurationConsequence(orderNumbers.PrimaryOrderNumber, staticUtils);

                    ResultStatus = new ResultStatus(ResultState.Ok, string.Empty);
                }
                else
                {
                    ResultStatus = new ResultStatus(ResultState.NOTOK, Resource.Error_Configuration);
                }
            }
            catch (Exception)
            {
                // Any exception is reported with the generic configuration error, and its message
                // is dropped. Properties assigned before the throw keep their values.
                ResultStatus = new ResultStatus(ResultState.NOTOK, Resource.Error_Configuration);
            }
            finally
            {
                // staticUtils is disposed on every path, so the caller must not use it after
                // constructing a Configuration.
                staticUtils?.Dispose();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration"/> class.
        /// </summary>
        /// <param name="orderNumbers">The order numbers.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <param name="exception">The exception.</param>
        public Configuration(IOrderNumbers orderNumbers, CultureInfo cultureInfo, Exception exception)
        {
            // A BfpfException message is appended to the generic error text. Other exceptions
            // report their own message alone.
            if (exception is com.siemens.mlfw.bfpf.BfpfException)
            {
                ResultStatus = new ResultStatus(ResultState.NOTOK, Resource.Error_Configuration + exception.Message);
                return;
            }

            // A null exception leaves every property, including ResultStatus, null.
            if (exception is null)
            {
                return;
            }

            ResultStatus = new ResultStatus(ResultState.NOTOK, exception.Message);
        }

        public Configuration()
        {

        }

        /// <summary>
        /// Build order number for sizer
        /// </summary>
        /// <param name="orderNumber">The order number.</param>
        private IOrderNumbers buildOrderNumberForSizer(IOrderNumbers orderNumber, StaticUtils staticUtils)
        {
            // Splits at the first '+' only. The suffix is the text after it, up to the first '~'.
            string[] splitedOrderNumbers = orderNumber.PrimaryOrderNumber.Split(new char[] { '+' }, 2);
            string? officialSuffix = null;
            if (splitedOrderNumbers.Length > 1)
            {
                officialSuffix = splitedOrderNumbers[1].Split('~')[0];
            }

            StringBuilder builder;
            // The pattern is not anchored, so any uppercase letter followed by two digits anywhere
            // in the suffix counts. For example, "1AB+A12~x" becomes "1AB-Z A12", while "1AB+ab~x"
            // becomes "1AB ab".
            if (officialSuffix != null && !Regex.IsMatch(officialSuffix, "[A-Z]{1}[0-9]{2}"))
            {
                builder = new StringBuilder(ReplaceFirst(orderNumber.PrimaryOrderNumber.Split('~')[0], "+", " "));
            }
            else
            {
                // With no '+' at all, the suffix is null and only the part before the first '~' is
                // kept.
                builder = new StringBuilder(ReplaceFirst(orderNumber.PrimaryOrderNumber, "+", "-Z ").Split('~')[0]);
            }
            builder.Append(" ");

            // Appends one "{key:value}" token per text field mapping. Trim removes the trailing
            // space when there are none.
            foreach (var textFieldMapping in staticUtils.textFieldMappings)
            {
                builder.Append("{" + textFieldMapping.Key + ":" + textFieldMapping.Value + "}");
            }

            // Secondary and base type order numbers pass through unchanged.
            return new OrderNumbers(builder.ToString().Trim(), orderNumber.SecondaryOrderNumbers, orderNumber.BaseTypeOrderNumber);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public IConfiguration Clone()
        {
            // Only the list is new; the option collections, consequence, order numbers and status
            // are shared with this instance.
            var configuration = new Configuration();
            configuration.OptionCollectionList = OptionCollectionList?.ToList();
            configuration.ConfigConsequence = ConfigConsequence;
            configuration.OrderNumbers = OrderNumbers;
            configuration.ResultStatus = ResultStatus;

            return configuration;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(IConfiguration? other)
        {
            // Option list, order numbers and result status are compared by reference.
            // ConfigConsequence is not part of equality.
            return other is not null && OptionCollectionList == other.OptionCollectionList && this.OrderNumbers == other.OrderNumbers && this.ResultStatus == other.ResultStatus;
        }

        /// <summary>
        /// Replaces the first.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="search">The search.</param>
        /// <param name="replace">The replace.</param>
        public static string ReplaceFirst(string text, string search, string replace)
        {
            // Only the first occurrence is replaced, e.g. ("a+b+c", "+", "-Z ") gives "a-Z b+c".
            // Text without the search string is returned unchanged. An empty search string is
            // found at 0, so replace is prepended.
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }

            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }
    }
}
