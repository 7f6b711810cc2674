using System;

namespace Shared.Common.DomainModel.Commons.ProductFilter
{
    /// <summary>
    /// Base of all product filter criteria. Identity is the criteria id alone, so two criteria with
    /// the same id but different values are equal at this level; subclasses add their own values on
    /// top of this check.
    /// </summary>
    public class FilterCriteria : ICloneable<FilterCriteria>
    {
        /// <summary>
        /// The FilterEntry constants are selectable entry values inside a selection criterion, not
        /// criteria ids; the Suitability property of ProductFilterSettings compares them against
        /// SelectedValues.
        /// </summary>
        public const string FilterEntry_SuitablesOnly = "ID_suitable";

        public const string FilterEntry_NonSuitablesOnly = "ID_notSuitable";

        public const string FilterEntry_MotorModule_Single = "ID_MotorModule_Single";

        public const string FilterEntry_MotorModule_Double = "ID_MotorModule_Double";

        public const string FilterEntry_LoadType_C = "ID_LoadType_C";

        public const string FilterEntry_LoadType_D = "ID_LoadType_D";

        public const string FilterEntry_LoadType_Normal = "ID_LoadType_Normal";

        /// <copy-description ref="FilterID_Suitability" />
        public const string FilterID_Suitability = "ID_Suitability";

        /// <copy-description ref="FilterID_ShaftHeight" />
        public const string FilterID_ShaftHeight = "ID_ShaftHeight";

        /// <copy-description ref="FilterID_Power" />
        public const string FilterID_Power = "ID_Power";

        /// <copy-description ref="FilterID_RatedCurrent" />
        public const string FilterID_RatedCurrent = "ID_RatedCurrent";

        /// <copy-description ref="FilterID_ProductSeries" />
        public const string FilterID_ProductSeries = "ID_ProductSeries";

        /// <copy-description ref="FilterID_GearboxSeries" />
        public const string FilterID_GearboxSeries = "ID_GearboxSeries";

        /// <copy-description ref="FilterID_ThermalUtilization" />
        public const string FilterID_ThermalUtilization = "ID_ThermalUtilization";

        /// <copy-description ref="FilterID_GearboxSize" />
        public const string FilterID_GearboxSize = "ID_GearboxSize";

        /// <copy-description ref="FilterID_GearboxTransmissionRatio" />
        public const string FilterID_GearboxTransmissionRatio = "ID_GearboxTransmissionRatio";

        /// <copy-description ref="FilterID_RatedOutputTorque" />
        public const string FilterID_RatedOutputTorque = "ID_RatedOutputTorque";

        /// <copy-description ref="FilterID_MotorDesiredSpeed" />
        public const string FilterID_MotorDesiredSpeed = "ID_MotorDesiredSpeed";

        /// <copy-description ref="FilterID_Technology" />
        public const string FilterID_Technology = "ID_Printing_Overview_Technology";

        /// <copy-description ref="FilterID_IPProtectionLevel" />
        public const string FilterID_IPProtectionLevel = "ID_IPProtectionLevel";

        /// <copy-description ref="FilterID_InertiaRatio" />
        public const string FilterID_InertiaRatio = "ID_InertiaRatio";

        /// <copy-description ref="FilterID_RatedPower" />
        public const string FilterID_RatedPower = "ID_RatedPower";

        /// <copy-description ref="FilterID_InternalMotorType" />
        public const string FilterID_InternalMotorType = "ID_InternalMotorType";

        /// <copy-description ref="FilterID_LoadType" />
        public const string FilterID_LoadType = "ID_LoadType";

        /// <copy-description ref="FilterID_Configuration" />
        public const string FilterID_Configuration = "ID_Configuration";

        /// <summary>
        /// When filtering for motor and motorModule (e.g. in the low-voltage Motors overview) this column contains the article number of
        /// the motor or the equipped motor module of a motorModule. As an entry in the filter UI will be created, the MaterialNumber
        /// itself is not translated (has no STEP7 translated text) but there will be some customized translation here.
        /// </summary>
        public const string FilterID_MotorArticleNumber = "ID_MotorArticleNumber";

        /// <copy-description ref="FilterID_Width" />
        public const string FilterID_Width = "ID_Width";

        /// <summary>
        /// The CriteriaID of a filter column in the column definition of products, e.O. the stator length of a LV motor. The CriteriaID will be
        /// shown in the UI to gather the name of the filter. So the criteriaID is a direct reference to the STEP7 translated text which will be
        /// shown in the UI.
        /// </summary>
        public string CriteriaId { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterCriteria" /> class.
        /// </summary>
        /// <param name="criteriaID"> The criteriaID. </param>
        /// <exception cref="ArgumentNullException"> Thrown if criteriaID is empty or null. </exception>
        public FilterCriteria(string criteriaID)
        {
            // An empty id is rejected along with null, because the id is the only thing equality
            // and hashing rest on; a blank id would make unrelated criteria collide.
            if (string.IsNullOrEmpty(criteriaID))
            {
                throw new ArgumentNullException("criteriaID", "criteriaID cannot be null or empty for a FilterCriteria");
            }

            // The id is read-only after construction, so the hash code of a criterion never
            // changes while it sits in a hashed collection.
            this.CriteriaId = criteriaID;
        }

        /// <summary>
        /// Creates a clone of the current object instance.
        /// </summary>
        /// <returns> a clone of the current object instance. </returns>
        public FilterCriteria Clone()
        {
            // Only the id is copied, and it is an immutable string, so the clone shares nothing
            // mutable with the source.
            return new FilterCriteria(CriteriaId);
        }

        /// <copydoc cref="M:System.Object.GetHashCode" />
        /// <remarks>
        /// The reason why we are only using the CriteriaId as the hashcode for this filter criteria object is in this way we can easily
        /// find out if the object we are looking for in a collection is in the collection at all and if not referring to this hashcode
        /// we can pretty easily determine that this collection does not hold this object within without calling some equals()-methods
        /// which are much more expensive.
        /// </remarks>
        public override int GetHashCode()
        {
            // The hash code must stay consistent with Equals, which compares only CriteriaId;
            // subclasses start from this value and mix in their own fields.
            return CriteriaId.GetHashCode();
        }

        /// <summary>
        /// When just comparing the required members of the object with another one. In this case just the CriteriaID has to be compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as-cast makes null and any non-FilterCriteria argument return false instead of
            // throwing. A subclass instance passes this check too, so a base criterion equals a
            // subclass criterion with the same id.
            FilterCriteria filterCriteria = obj as FilterCriteria;
            if (filterCriteria == null)
            {
                return false;
            }

            return CriteriaId == filterCriteria.CriteriaId;
        }
    }
}
