/*
 * Pairs fourteen SafetyFunctions values with UI text resource identifiers and hands the finished
 * table to EnumMapperBase through its constructor, so the mapper holds a fixed table from the
 * moment it is built.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using System.Collections.Generic;

namespace Desktop.CE.Infrastructure.Globalization
{
    public class SafetyFunctionEnumMapper : EnumMapperBase<SafetyFunctions>
    {
        /// <summary>
        /// Each identifier is ID_SafetyFunction_ followed by the enum member name, so SS1ar maps to
        /// ID_SafetyFunction_SS1ar; an enum member needs its own line here to get an entry in the
        /// table.
        /// </summary>
        public SafetyFunctionEnumMapper() : base(new Dictionary<SafetyFunctions, string>
        {
            {SafetyFunctions.STO, "ID_SafetyFunction_STO" },
            {SafetyFunctions.SS1t, "ID_SafetyFunction_SS1t" },
            {SafetyFunctions.SS1ar, "ID_SafetyFunction_SS1ar" },
            {SafetyFunctions.SLS, "ID_SafetyFunction_SLS" },
            {SafetyFunctions.SDI, "ID_SafetyFunction_SDI" },
            {SafetyFunctions.SSM, "ID_SafetyFunction_SSM" },
            {SafetyFunctions.SS2, "ID_SafetyFunction_SS2" },
            {SafetyFunctions.SOS, "ID_SafetyFunction_SOS" },
            {SafetyFunctions.SLA, "ID_SafetyFunction_SLA" },
            {SafetyFunctions.SP, "ID_SafetyFunction_SP" },
            {SafetyFunctions.SLP, "ID_SafetyFunction_SLP" },
            {SafetyFunctions.SCA, "ID_SafetyFunction_SCA" },
            {SafetyFunctions.SBC, "ID_SafetyFunction_SBC" },
            {SafetyFunctions.SBT, "ID_SafetyFunction_SBT" }
        })
        { }
    }
}
