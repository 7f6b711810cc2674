/*
 * A markup extension that supplies the values of an enum type as an array, for example for item
 * sources. It also accepts a nullable enum type. Values are filtered through EnumUtility using
 * ExcludeElementsOptions and can be turned into ints instead. The type must be set, through the
 * property or the constructor, before ProvideValue runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

namespace Siemens.Dalrilin.CPD.Common.Ui.Converters
{
    public class EnumBindingSourceExtension : MarkupExtension
    {
        private Type m_EnumType;

        public Type EnumType
        {
            get { return this.m_EnumType; }
            set
            {
                if (value != this.m_EnumType)
                {
                    if (null != value)
                    {
                        // A nullable enum is checked by its underlying type, so a nullable enum
                        // passes while int throws. Setting the same type again does nothing. Null
                        // is accepted here but is rejected later by ProvideValue.
                        Type enumType = Nullable.GetUnderlyingType(value) ?? value;
                        if (!enumType.IsEnum)
                            throw new ArgumentException("Type must be for an Enum.");
                    }

                    m_EnumType = value;
                }
            }
        }

        public bool      UseIntValues    { get; set; }
        /// <summary>
        /// By default, values named None or marked to be ignored for bindings are left out.
        /// </summary>
        public ExcludeElementsOptions ExcludeElementsOptions { get; set; } = ExcludeElementsOptions.ElementsNamedNone | ExcludeElementsOptions.ElementsWithBindingIgnoreAttribute;

        public EnumBindingSourceExtension()
        {
        }

        public EnumBindingSourceExtension(Type enumType)
        {
            EnumType = enumType;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (m_EnumType == null)
                throw new InvalidOperationException("The EnumType must be specified.");

            Type actualEnumType = Nullable.GetUnderlyingType(m_EnumType) ?? m_EnumType;
            IEnumerable<Enum> enumValues = EnumUtility.GetValuesFromEnum(actualEnumType, ExcludeElementsOptions);

            if (UseIntValues)
            {
                // With UseIntValues set, the result is an int array built by EnumUtility.ToInt, in
                // place of enum values.
                return enumValues.Select(value => EnumUtility.ToInt(value)).ToArray();
            }

            if (actualEnumType == m_EnumType)
            {
                // For a plain enum type the values come back as an array of Enum.
                return enumValues.ToArray();
            }

            // For a nullable enum, the values are copied into an array created with the underlying
            // enum as element type, so the result is typed by that enum instead of Enum.
            Array enumValuesAsNonNullable = Array.CreateInstance(actualEnumType, enumValues.Count());
            enumValues.ToArray().CopyTo(enumValuesAsNonNullable, 0);
            return enumValuesAsNonNullable;
        }
    }
}
