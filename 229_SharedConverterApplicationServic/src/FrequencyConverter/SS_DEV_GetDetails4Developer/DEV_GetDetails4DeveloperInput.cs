/*
 * Wraps one product data identifier as an immutable request value that can be copied and compared
 * by content. Clone gives the copy its own cloned identifier. Equals and GetHashCode both depend
 * only on that identifier, so two inputs match exactly when their identifiers match.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Common.DomainModel;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer
{
    public class DEV_GetDetails4DeveloperInput : EqualityComparerBase<DEV_GetDetails4DeveloperInput>, ICloneable<DEV_GetDetails4DeveloperInput>
    {
        private readonly FreqConvProductDataId _dataId;

        public DEV_GetDetails4DeveloperInput(FreqConvProductDataId dataId)
        {
            _dataId = dataId;
        }

        public FreqConvProductDataId DataId 
        { 
            get 
            {
                return _dataId; 
            } 
        }

        #region Clone

        /// <summary>
        /// A null identifier stays null in the copy; otherwise the identifier's Clone result is
        /// cast back to its own type.
        /// </summary>
        public DEV_GetDetails4DeveloperInput Clone()
        {
            FreqConvProductDataId dataId = null;
            if (_dataId != null)
            {
                dataId = (FreqConvProductDataId)_dataId.Clone();
            }

            return new DEV_GetDetails4DeveloperInput(dataId);
        }

        #endregion

        #region EqualsAndGetHash

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            DEV_GetDetails4DeveloperInput integ = obj as DEV_GetDetails4DeveloperInput;

            if (null == integ)
            {
                return false;
            }

            // Two inputs whose identifiers are both null count as equal; a null on only one side
            // makes them differ.
            if (DataId != null)
            {
                if (!DataId.Equals(integ.DataId))
                {
                    return false;
                }
            }
            else
            {
                if (integ.DataId != null)
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            // A null identifier adds nothing, so such an input hashes to 0. This agrees with the
            // rule in Equals that two null identifiers are equal.
            int val = 0;

            if (DataId != null)
            {
                val += DataId.GetHashCode();
            }

            return val;
        }

        #endregion // EqualsAndGetHash
    }
}
