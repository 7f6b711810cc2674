using System;

namespace Cyravex.Annotations {
    /// <summary>
    /// This marker carries no data, and the runtime never acts on it. Its meaning comes only from
    /// tools that read metadata. AttributeUsage limits it to parameters, so placing it anywhere
    /// else is a compile error.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InstantHandleAttribute : System.Attribute { }

    /// <summary>
    /// This marker can go on methods only and has no state. Anything that relies on it has to find
    /// it through reflection or metadata.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PureAttribute : System.Attribute { }

    /// <summary>
    /// This method-only marker has no members. Adding it changes nothing in how the method compiles
    /// or runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SourceTemplateAttribute : System.Attribute { }

    /// <summary>
    /// AllowMultiple lets one method or parameter carry several instances, each with its own
    /// property values. There is no constructor, so every value comes from named arguments, e.g.
    /// [Macro(Target = "x", Editable = 0)].
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, AllowMultiple = true)]
    public sealed class MacroAttribute : System.Attribute {
        /// <summary>
        /// This stays null unless the usage sets it, and Target behaves the same way. Editable
        /// defaults to 0.
        /// </summary>
        public string Expression { get; set; }

        public int Editable { get; set; }

        public string Target { get; set; }
    }

    /// <summary>
    ///     Indicates that the marked method is assertion method, i.e. it halts control flow if
    ///     one of the conditions is satisfied. To set the condition, mark one of the parameters with
    ///     <see cref="AssertionConditionAttribute" /> attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AssertionMethodAttribute : System.Attribute { }

    /// <summary>
    ///     Indicates the condition parameter of the assertion method. The method itself should be
    ///     marked by <see cref="AssertionMethodAttribute" /> attribute. The mandatory argument of
    ///     the attribute is the assertion type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AssertionConditionAttribute : System.Attribute {
        /// <summary>
        /// The condition type is fixed at construction. The private setter keeps it read-only for
        /// anyone reading the attribute.
        /// </summary>
        public AssertionConditionAttribute(AssertionConditionType conditionType) {
            this.ConditionType = conditionType;
        }

        public AssertionConditionType ConditionType { get; private set; }
    }

    /// <summary>
    ///     Indicates that the marked method unconditionally terminates control flow execution.
    ///     For example, it could unconditionally throw exception.
    /// </summary>
    [Obsolete("Use [ContractAnnotation('=> halt')] instead")]
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TerminatesProgramAttribute : System.Attribute { }

    /// <summary>
    ///     Indicates that method is pure LINQ method, with postponed enumeration (like Enumerable.Select,
    ///     .Where). This annotation allows inference of [InstantHandle] annotation for parameters
    ///     of delegate type by analyzing LINQ method chains.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class LinqTunnelAttribute : System.Attribute { }

    /// <summary>
    ///     Indicates that IEnumerable passed as a parameter is not enumerated.
    ///     Use this annotation to suppress the 'Possible multiple enumeration of IEnumerable' inspection.
    /// </summary>
    /// <example>
    /// private void test([NoEnumeration] IEnumerable&lt;string&gt; x) {}
    /// // 'Possible multiple enumeration of IEnumerable' is not highlighted
    /// private void usage() {
    ///    List&lt;string&gt; records = new List&lt;string&gt;();
    ///    records.Add("a");
    ///    test(from r in records select r);
    /// }
    /// </example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class NoEnumerationAttribute : System.Attribute { }

    /// <summary>
    ///     Indicates that input string is regular expression (so regex checks should be performed)
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RegexPatternAttribute : System.Attribute { }

    /// <summary>
    ///     Indicates that the class is ItemsControl.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlItemsControlAttribute : System.Attribute { }

    /// <summary>
    ///     Indicates that the property is itembinding for corresponding ItemsControl
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class XamlItemBindingOfItemsControlAttribute : System.Attribute { }

    /// <summary>
    /// AllowMultiple lets one class list several pairs of tag name and control type, one attribute
    /// per pair.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AspChildControlTypeAttribute : System.Attribute {
        /// <summary>
        /// Both values are stored as given without any check, so null is accepted for either.
        /// </summary>
        public AspChildControlTypeAttribute(string tagName, System.Type controlType) {
            this.TagName = tagName;
            this.ControlType = controlType;
        }

        public string TagName { get; private set; }
        public System.Type ControlType { get; private set; }
    }

    /// <summary>
    /// This one can go on methods and properties only. It and the next attribute differ only by
    /// name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class AspDataFieldAttribute : System.Attribute { }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class AspDataFieldsAttribute : System.Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AspMethodPropertyAttribute : System.Attribute { }

    /// <summary>
    ///     ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter
    ///     is used as master in <see cref="System.Web.Mvc.Controller.View(string,string)" /> and
    ///     similar methods.
    /// </summary>
    /// <example> [AspMvcMaster] string masterName </example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : System.Attribute { }

    /// <summary>
    /// This can be repeated on a class, one instance for each required attribute name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AspRequiredAttributeAttribute : System.Attribute {
        public AspRequiredAttributeAttribute([NotNull] string attribute) {
            this.Attribute = attribute;
        }

        public string Attribute { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AspTypePropertyAttribute : System.Attribute {
        /// <summary>
        /// The flag is stored as given and cannot be changed afterwards.
        /// </summary>
        public AspTypePropertyAttribute(bool createConstructorReferences) {
            this.CreateConstructorReferences = createConstructorReferences;
        }

        public bool CreateConstructorReferences { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorHelperCommonAttribute : System.Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RazorLayoutAttribute : System.Attribute { }

    /// <summary>
    /// The two write-method markers can go on methods only, and the parameter marker on parameters
    /// only. Each must sit on the matching kind of element.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteLiteralMethodAttribute : System.Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteMethodAttribute : System.Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RazorWriteMethodParameterAttribute : System.Attribute { }

    /// <summary>
    ///     ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter
    ///     specifies a user control file path. If applied to a method, the MVC user control name
    ///     is calculated implicitly from the context. Use this attribute for custom wrappers similar to
    ///     <see cref="System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(HtmlHelper,string)" />.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : System.Attribute { }

    /// <summary>
    ///     ASP.NET MVC attribute. Allows disabling of inspections for ASP.NET MVC views within any class or a method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public sealed class AspMvcSuppressViewErrorAttribute : System.Attribute { }

    /// <summary>
    ///     ASP.NET MVC attribute. Indicates that a parameter is an MVC display template.
    ///     Use this attribute for custom wrappers similar to
    ///     <see
    ///         cref="System.Web.Mvc.Html.DisplayExtensions.DisplayForModel(HtmlHelper,string)" />.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : System.Attribute { }

    /// <summary>
    ///     ASP.NET MVC attribute. Indicates that a parameter is an MVC editor template.
    ///     Use this attribute for custom wrappers similar to
    ///     <see cref="System.Web.Mvc.Html.EditorExtensions.EditorForModel(HtmlHelper,string)" />.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : System.Attribute { }

    /// <summary>
    ///     ASP.NET MVC attribute. Indicates that a parameter is an MVC template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : System.Attribute { }

    /// <summary>
    ///     ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter
    ///     is an MVC view. If applied to a method, the MVC view name is calculated implicitly
    ///     from the context. Use this attribute for custom wrappers similar to
    ///     <see cref="System.Web.Mvc.Controller.View(object)" />.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : System.Attribute { }

    /// <summary>
    ///     ASP.NET MVC attribute. When applied to a parameter of an attribute,
    ///     indicates that this parameter is an MVC action name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class AspMvcActionSelectorAttribute : System.Attribute { }

    /// <summary>
    ///     ASP.NET MVC attribute. Indicates that a parameter is an MVC view component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcViewComponentAttribute : System.Attribute { }

    /// <summary>
    ///     ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter
    ///     is an MVC view component view. If applied to a method, the MVC view component view name is default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method)]
    public sealed class AspMvcViewComponentViewAttribute : System.Attribute { }

    /// <summary>
    /// This is set at assembly level and can be repeated, so an assembly can register any number of
    /// format strings. The six location-format attributes below share this shape and differ only by
    /// name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaMasterLocationFormatAttribute : System.Attribute {
        /// <summary>
        /// The format string is kept exactly as given, and its placeholders are not checked here.
        /// </summary>
        public AspMvcAreaMasterLocationFormatAttribute(string format) {
            this.Format = format;
        }

        public string Format { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaPartialViewLocationFormatAttribute : System.Attribute {
        public AspMvcAreaPartialViewLocationFormatAttribute(string format) {
            this.Format = format;
        }

        public string Format { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaViewLocationFormatAttribute : System.Attribute {
        public AspMvcAreaViewLocationFormatAttribute(string format) {
            this.Format = format;
        }

        public string Format { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcMasterLocationFormatAttribute : System.Attribute {
        public AspMvcMasterLocationFormatAttribute(string format) {
            this.Format = format;
        }

        public string Format { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcPartialViewLocationFormatAttribute : System.Attribute {
        public AspMvcPartialViewLocationFormatAttribute(string format) {
            this.Format = format;
        }

        public string Format { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcViewLocationFormatAttribute : System.Attribute {
        public AspMvcViewLocationFormatAttribute(string format) {
            this.Format = format;
        }

        public string Format { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : System.Attribute { }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class RazorSectionAttribute : System.Attribute { }

    /// <summary>
    /// This can go on constructors, methods and properties. Because AllowMultiple is off, each
    /// member gets exactly one access kind.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class CollectionAccessAttribute : System.Attribute {
        public CollectionAccessAttribute(CollectionAccessType collectionAccessType) {
            this.CollectionAccessType = collectionAccessType;
        }

        public CollectionAccessType CollectionAccessType { get; private set; }
    }

    /// <summary>
    /// Even without the Attribute suffix, it is still applied as [NoReorder]. AttributeTargets.All
    /// allows it on any element.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoReorder : System.Attribute { }
}
