/*
 * An Area groups functions and output functions under a name and safety standard, and two areas
 * count as equal when their Id matches. Accept walks a visitor over the area and then its
 * children. SetContext pushes a root and values service down to each function.
 */
using System;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model
{
    public class Area : ModelBase
    {
        private Root _root;
        private ISafetyValuesService _service;

        public string Description { get; set; }
        public DesignerState DesignerState { get; set; }
        [JsonIgnore]
        public bool HasViolations => Functions.Any(f => f.HasViolations);
        public string Name { get; set; }
        public SafetyStandard Standard { get; set; }

        public List<Function> Functions { get; } = new List<Function>();
        public List<OutputFunction> OutputFunctions { get; } = new List<OutputFunction>();

        public override void Accept(IModelBaseVisitor visitor)
        {
            visitor.Visit(this);

            // ToList snapshots Functions, so a visitor that adds or removes functions during the
            // walk does not break enumeration.
            foreach (var function in Functions.ToList())
            {
                function.Accept(visitor);
            }

            foreach (var outputFunction in OutputFunctions)
            {
                outputFunction.Accept(visitor);
            }
        }

        public Area Clone()
        {
            // The clone gets a new Id, so it is never equal to its source; DesignerState and
            // OutputFunctions keep their defaults.
            var area = new Area
            {
                Name = Name, Standard = Standard, Description = Description, IsExpanded = IsExpanded, Id = Guid.NewGuid()
            };
            area.SetContext(_root, _service);
            area.Functions.AddRange(Functions.Select(f => f.Clone()));

            return area;
        }

        protected bool Equals(Area other)
        {
            // Only Id is compared, so areas with different names but the same Id are equal,
            // matching GetHashCode.
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((Area)obj);
        }

        /// <summary>
        /// The static object.Equals returns true for two nulls and false for one null before
        /// calling the override.
        /// </summary>
        public static bool operator ==(Area left, Area right) => Equals(left, right);

        public static bool operator !=(Area left, Area right) => !Equals(left, right);

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public void SetContext(Root root, ISafetyValuesService service)
        {
            _root = root;
            _service = service;
            foreach (var function in Functions)
            {
                function.SetContext(root, service);
            }
        }
    }
}
