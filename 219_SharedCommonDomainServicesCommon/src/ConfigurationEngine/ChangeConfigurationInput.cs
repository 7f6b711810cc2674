/*
 * Bundles the inputs of one configuration change (the configuration context, order numbers,
 * culture, the option being changed and its new value) into a value object. Clone makes a deep
 * copy member by member. Equals and GetHashCode compare two inputs by their order numbers,
 * culture, option and value, and by the key/value pairs of the context dictionary, so inputs can
 * be compared or used as keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Common.DomainServices.Commons.ConfigurationEngine
{
    public class ChangeConfigurationInput : EqualityComparerBase<ChangeConfigurationInput>, ICloneable<ChangeConfigurationInput>
    {
        #region Properties

        public IConfigContext Context { get; set; }

        public IOrderNumbers OrderNumbers { get; set; }

        public CultureInfo CultureInfo { get; set; }

        public IOption AffectedOption { get; set; }

        public IOptionValue ChangedValue { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the arguments as given without checking them for null; Clone keeps null members
        /// null.
        /// </summary>
        public ChangeConfigurationInput(IConfigContext context, IOrderNumbers orderNumbers, CultureInfo cultureInfo, IOption affectedOption, IOptionValue changedValue)
        {
            this.Context = context;
            this.OrderNumbers = orderNumbers;
            this.CultureInfo = cultureInfo;
            this.AffectedOption = affectedOption;
            this.ChangedValue = changedValue;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Each non-null member is copied through its own Clone method and each null member stays
        /// null, so changing the copy's context, option or value leaves this instance untouched;
        /// CultureInfo.Clone yields a separate writable culture object.
        /// </summary>
        public ChangeConfigurationInput Clone()
        {
            IConfigContext clonedContext = null;
            if (Context != null)
            {
                clonedContext = Context.Clone();
            }

            IOrderNumbers clonedOrderNumbers = null;
            if (OrderNumbers != null)
            {
                clonedOrderNumbers = OrderNumbers.Clone();
            }

            CultureInfo clonedCultureInfo = null;
            if (CultureInfo != null)
            {
                clonedCultureInfo = (CultureInfo)CultureInfo.Clone();
            }

            IOption clonedAffectedOption = null;
            if (AffectedOption != null)
            {
                clonedAffectedOption = AffectedOption.Clone();
            }

            IOptionValue clonedChangedValue = null;
            if (ChangedValue != null)
            {
                clonedChangedValue = ChangedValue.Clone();
            }

            var clone = new ChangeConfigurationInput(clonedContext, clonedOrderNumbers, clonedCultureInfo, clonedAffectedOption, clonedChangedValue);

            return clone;
        }

        /// <summary>
        /// Members are checked in a fixed order and the first mismatch returns false. Only the
        /// context's dictionary takes part, so two inputs whose contexts differ in any other member
        /// still compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ChangeConfigurationInput o))
            {
                return false;
            }

            if (!OrderNumbers.ObjectsEqual(o.OrderNumbers))
            {
                return false;
            }

            if (!CultureInfo.ObjectsEqual(o.CultureInfo))
            {
                return false;
            }

            if (!AffectedOption.ObjectsEqual(o.AffectedOption))
            {
                return false;
            }

            if (!ChangedValue.ObjectsEqual(o.ChangedValue))
            {
                return false;
            }

            // The context is compared whenever either side has a dictionary; a missing dictionary
            // matches only another missing one.
            if (Context?.ContextDictionary != null || o.Context?.ContextDictionary != null)
            {
                if (Context?.ContextDictionary == null || o.Context?.ContextDictionary == null ||
                    !((IDictionary<string, object>)Context.ContextDictionary).DictionariesEqual(
                        (IDictionary<string, object>)o.Context.ContextDictionary))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each context pair adds its key hash plus its value hash, so the sum does not depend on
        /// enumeration order: {a:1, b:2} yields the same value as {b:2, a:1}. A null context or
        /// dictionary contributes 0. The sum is then combined with the hash codes of the other four
        /// members.
        /// </summary>
        public override int GetHashCode()
        {
            var first = 0;
            if (Context?.ContextDictionary != null)
            {
                first += Context.ContextDictionary.Aggregate(0, (i, pair) => i + pair.Key.GetHashCode() + CommonFunctionsForConfigurationEngine.GetHashCode(pair.Value));
            }

            return HashCode.Combine(first, AffectedOption, ChangedValue, OrderNumbers, CultureInfo);
        }

        #endregion
    }
}
