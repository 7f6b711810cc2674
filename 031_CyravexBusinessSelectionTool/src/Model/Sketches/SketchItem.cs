using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Model.Sketches
{
    /// <summary>
    ///     Represents a general sketch item for sketching solutions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Id={Id}, Name={Name}, Type={Type}")]
    public abstract class SketchItem : Identifiable
    {
        private const double DoubleTolerance = 0.00000001d;
        private readonly Transform _transform;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SketchItem" /> class.
        /// </summary>
        /// <param name="name">The name of the sketch item.</param>
        /// <param name="transform">The transform of the sketch item.</param>
        protected SketchItem(string name, Transform transform)
        {
            Name = name;
            _transform = transform;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SketchItem" /> class.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected SketchItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The deserialization constructor does not receive a Transform, so a fresh one is
            // created here and then filled through the property setters below; the transform must
            // exist before those setters run, since they read and write it.
            _transform = new Transform();
            // Keys must match the names written in GetObjectData exactly, or GetDouble throws
            // SerializationException.
            Rotation = info.GetDouble("Rotation");
            Height = info.GetDouble("Height");
            Width = info.GetDouble("Width");
            X = info.GetDouble("X");
            Y = info.GetDouble("Y");
        }

        /// <summary>
        ///     Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        [Persistent]
        public double Height
        {
            get { return _transform.Height; }
            set
            {
                double oldHeight = _transform.Height;

                // Changes smaller than DoubleTolerance (1e-8) are ignored, so no change
                // notification is raised for rounding noise, for example setting 100.000000001
                // over 100.
                if (Math.Abs(value - oldHeight) < DoubleTolerance)
                {
                    return;
                }

                _transform.Height = value;
                // The old value is passed so listeners can see both the previous and the new
                // height.
                NotifyPropertyChanged(() => Height, oldHeight);
            }
        }

        /// <summary>
        ///     Gets or sets the rotation.
        /// </summary>
        /// <value>The rotation.</value>
        [Persistent]
        public double Rotation
        {
            get { return _transform.Rotation; }
            set
            {
                double oldRotation = _transform.Rotation;

                if (Math.Abs(value - oldRotation) < DoubleTolerance)
                {
                    return;
                }

                _transform.Rotation = value;
                NotifyPropertyChanged(() => Rotation, oldRotation);
            }
        }

        /// <summary>
        ///     Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        [Persistent]
        public double Width
        {
            get { return _transform.Width; }
            set
            {
                double oldWidth = _transform.Width;

                if (Math.Abs(value - oldWidth) < DoubleTolerance)
                {
                    return;
                }

                _transform.Width = value;
                NotifyPropertyChanged(() => Width, oldWidth);
            }
        }

        /// <summary>
        ///     Gets or sets the x coordinate.
        /// </summary>
        /// <value>The x coordinate.</value>
        [Persistent]
        public double X
        {
            get { return _transform.X; }
            set
            {
                double oldX = _transform.X;

                if (Math.Abs(value - oldX) < DoubleTolerance)
                {
                    return;
                }

                _transform.X = value;
                NotifyPropertyChanged(() => X, oldX);
            }
        }

        /// <summary>
        ///     Gets or sets the y coordinate.
        /// </summary>
        /// <value>The y coordinate.</value>
        [Persistent]
        public double Y
        {
            get { return _transform.Y; }
            set
            {
                double oldY = _transform.Y;

                if (Math.Abs(value - oldY) < DoubleTolerance)
                {
                    return;
                }

                _transform.Y = value;
                NotifyPropertyChanged(() => Y, oldY);
            }
        }

        /// <summary>
        ///     Gets the transform.
        /// </summary>
        /// <value>The transform.</value>
        public Transform Transform
        {
            get { return _transform; }
        }

        /// <summary>
        ///     Gets or sets the collision box.
        /// </summary>
        /// <value>The collision box.</value>
        public virtual Transform CollisionBox
        {
            get { return Transform; }
            protected set {}
        }

        /// <summary>
        ///     Clones this instance.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override object Clone()
        {
            // The clone is built from the same Transform instance this item holds;
            // CopyPropertiesTo then copies the remaining properties onto it.
            var clone = (SketchItem)SolutionFactory.CreateSketchItem(Name, Type, _transform, null);

            CopyPropertiesTo(clone);

            return clone;
        }

        /// <summary>
        ///     Gets the data for serialization.
        /// </summary>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The base data is written first; the five keys below must stay in step with the names
            // read by the deserialization constructor.
            base.GetObjectData(info, context);

            info.AddValue("Rotation", Rotation);
            info.AddValue("Height", Height);
            info.AddValue("Width", Width);
            info.AddValue("X", X);
            info.AddValue("Y", Y);
        }

        /// <summary>
        ///     Updates the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void Update(object obj)
        {
            // Only the type is checked here; the actual copying is left to the base Update.
            var sketchItem = obj as SketchItem;

            if (sketchItem == null)
            {
                throw new ArgumentException("obj is not of type 'SketchItem'");
            }

            base.Update(obj);
        }
    }

    /// <summary>
    ///     Helper methods for sketch items and the objects that correspond with them.
    /// </summary>
    public static class SketchItemHelper
    {
        /// <summary>
        ///     Gets the vertical offset on rack for the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="productService">The product service that is necessary to get the offset.</param>
        /// <returns>
        ///     The vertical offset.
        /// </returns>
        public static ValueWithUnit GetVerticalOffsetOnRack(Device device, IProductService productService)
        {
            // The article property is looked up by device type and converted to millimetres,
            // matching the millimetre sizes used elsewhere in this class.
            return productService.GetArticlePropertyValue(device.DeviceTypeId, "VerticalOffsetOnRack").AsUnit(Unit.MilliMeter);
        }

        /// <summary>
        ///     Adds a child sketch item to a parent sketch item. Afterwards, the child item can only be
        ///     removed by the parent.
        /// </summary>
        /// <param name="graph">The graph that contains the items.</param>
        /// <param name="parentItem">The parent item on which the child item will be plugged.</param>
        /// <param name="childItem">The childs that will be attached to the parent item.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     Is thrown when <paramref name="parentItem" /> or <paramref name="childItem" /> or
        ///     <paramref name="graph" /> is <c>null</c>.
        /// </exception>
        /// <exception cref="SolutionGraphException">Is thrown when the parent item does not exist.</exception>
        /// <exception cref="SolutionGraphException">Is thrown when the child already exists</exception>
        public static void AddSketchItem(ISolutionGraph graph, SketchItem parentItem, params SketchItem[] childItem)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            if (null == parentItem)
            {
                throw new ArgumentNullException("parentItem");
            }
            if (childItem == null)
            {
                throw new ArgumentNullException("childItem");
            }
            // The parent must already be in the graph; children are added by this method, so a
            // child that is already present is rejected rather than plugged a second time.
            if (!graph.Exists(parentItem))
            {
                throw new SolutionGraphException("parentItem does not exist");
            }

            // Children are processed one by one, so if a later child already exists, the earlier
            // ones stay added and plugged when the exception is thrown.
            foreach (SketchItem child in childItem)
            {
                if (graph.Exists(child))
                {
                    throw new SolutionGraphException("childItem exists");
                }

                // The node is added before Plug, because Plug requires both ends of the edge to
                // exist in the graph.
                graph.AddNode(child);
                Plug(graph, parentItem, child);
            }
        }

        /// <summary>
        ///     Gets all sketch items that are below the given sketch item.
        /// </summary>
        /// <param name="graph">The graph that contains the items.</param>
        /// <param name="parent">The parent item.</param>
        /// <returns>The children.</returns>
        /// <exception cref="System.ArgumentNullException">
        ///     Is thrown when <paramref name="parent" /> or
        ///     <paramref name="graph" /> is <c>null</c>.
        /// </exception>
        public static IEnumerable<SketchItem> GetAllDescendantSketchItems(ISolutionGraph graph, SketchItem parent)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == parent)
            {
                throw new ArgumentNullException("parent");
            }

            // Breadth-first walk over outgoing edges from parent; the predicate never stops the
            // walk, so every reachable node is visited. Only nodes that are actual SketchItem
            // instances survive OfType, and Distinct drops a node reached along more than one
            // path.
            return
                graph
                    .SearchBreathFirstOutgoing2(parent, null, node => false)
                    .Where(node => node.Type == "SketchItem" || node is SketchItem)
                    .OfType<SketchItem>()
                    .Distinct();
        }

        /// <summary>
        ///     Gets the device for the given SketchDevice.
        /// </summary>
        /// <param name="graph">The graph that contains the items.</param>
        /// <param name="source">The sketch device.</param>
        /// <returns>the device object or <c>null</c></returns>
        /// <exception cref="System.ArgumentNullException">
        ///     Is thrown when <paramref name="source" /> or
        ///     <paramref name="graph" /> is <c>null</c>.
        /// </exception>
        public static Device GetDevice(ISolutionGraph graph, SketchDevice source)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            // Follows outgoing edges of Component aggregation from the sketch device and returns
            // the first Device found, or null if none is reachable.
            return Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(graph, source, AggregationType.Component, null)
                                               .OfType<Device>()
                                               .FirstOrDefault();
        }

        /// <summary>
        ///     Gets all sketch items that are one level below the given sketch item.
        /// </summary>
        /// <param name="graph">The graph that contains the items.</param>
        /// <param name="parent">The parent item.</param>
        /// <returns>The children.</returns>
        /// <exception cref="System.ArgumentNullException">
        ///     Is thrown when <paramref name="parent" /> or
        ///     <paramref name="graph" /> is <c>null</c>.
        /// </exception>
        public static IEnumerable<SketchItem> GetDirectDescendantSketchItems(ISolutionGraph graph, SketchItem parent)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == parent)
            {
                throw new ArgumentNullException("parent");
            }

            return
                graph.GetNodesFromOutgoingEdges(parent, AggregationType.None, null)
                     .Where(node => node.Type == "SketchItem" || node is SketchItem)
                     .OfType<SketchItem>()
                     .Distinct();
        }

        /// <summary>
        ///     Gets all sketch devices for the given business device.
        /// </summary>
        /// <param name="graph">The graph that contains the items.</param>
        /// <param name="device">The device.</param>
        /// <returns>The sketch devices.</returns>
        /// <exception cref="System.ArgumentNullException">
        ///     Is thrown when <paramref name="device" /> or
        ///     <paramref name="graph" /> is <c>null</c>.
        /// </exception>
        public static IEnumerable<SketchDevice> GetSketchDevices(ISolutionGraph graph, Device device)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == device)
            {
                throw new ArgumentNullException("device");
            }

            // Walks incoming Component edges back from the business device, which are the edges
            // created by Plug(graph, sketchDevice, device).
            return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(graph, device, AggregationType.Component, null).OfType<SketchDevice>();
        }

        private static void Plug(ISolutionGraph graph, SketchItem parentItem, params SketchItem[] childItem)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            if (null == parentItem)
            {
                throw new ArgumentNullException("parentItem");
            }
            if (childItem == null)
            {
                throw new ArgumentNullException("childItem");
            }
            if (!graph.Exists(parentItem))
            {
                throw new SolutionGraphException("parentItem does not exist");
            }

            foreach (SketchItem child in childItem)
            {
                if (null == child)
                {
                    throw new SolutionGraphException("childItem must not be null");
                }
                if (!graph.Exists(child))
                {
                    throw new SolutionGraphException("childItem does not exist");
                }
                // An edge is added only if none exists yet, so plugging the same pair twice leaves
                // a single association.
                if (!graph.ExistsEdge(parentItem, child))
                {
                    // This association keeps its default aggregation, unlike the device link
                    // below, which is marked Component.
                    graph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(parentItem, child));
                }
            }
        }

        /// <summary>
        ///     Connects an existing SketchDevice to a business device.
        /// </summary>
        /// <param name="graph">The graph that contains the items.</param>
        /// <param name="sketchDevice">The sketch device.</param>
        /// <param name="device">The business device.</param>
        /// <exception cref="SolutionGraphException">
        ///     Is thrown when <paramref name="sketchDevice" /> does not exist.
        /// </exception>
        /// <exception cref="SolutionGraphException">Is thrown when <paramref name="device" /> does not exist.</exception>
        /// <exception cref="System.ArgumentNullException">
        ///     Is thrown when <paramref name="sketchDevice" /> or
        ///     <paramref name="graph" /> or
        ///     <paramref name="device" /> is <c>null</c>.
        /// </exception>
        public static void Plug(ISolutionGraph graph, SketchDevice sketchDevice, Device device)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            if (null == sketchDevice)
            {
                throw new ArgumentNullException("sketchDevice");
            }
            if (null == device)
            {
                throw new ArgumentNullException("device");
            }
            if (!graph.Exists(sketchDevice))
            {
                throw new SolutionGraphException("sketchDevice does not exist");
            }
            if (!graph.Exists(device))
            {
                throw new SolutionGraphException("device does not exist");
            }

            // Repeated calls for the same pair are harmless; the edge is created only once.
            if (!graph.ExistsEdge(sketchDevice, device))
            {
                IdentifiableAssociation association = SolutionFactory.CreateIdentifiableAssociation(sketchDevice, device);
                // Component aggregation is what GetDevice and GetSketchDevices filter on, so
                // without it the link would not be found by those searches.
                association.Aggregation = AggregationType.Component;
                graph.AddEdge(association);
            }
        }

        /// <summary>
        ///     Gets the default size for the given sketch item type.
        /// </summary>
        /// <param name="type">The type of the sketch item.</param>
        /// <returns>
        ///     The transform.
        /// </returns>
        public static Transform GetDefaultSize(string type)
        {
            var transform = new Transform();

            // Sizes are in millimetres, in keeping with the millimetre conversions used by the
            // rack and device helpers. Any type not listed falls through to a Transform left at
            // its default values.
            switch (type)
            {
                case "SketchBox":
                {
                    transform.Height = 2000;
                    transform.Width = 600;
                    break;
                }
                case "SketchRack":
                {
                    // The rack width here, 483, is the same width GetRackSize uses; only the
                    // height differs by form factor there.
                    transform.Height = 35;
                    transform.Width = 483;
                    break;
                }
                case "SketchPlaceholder":
                {
                    transform.Height = 100;
                    transform.Width = 500;
                    break;
                }
                default:
                {
                    break;
                }
            }

            return transform;
        }

        /// <summary>
        ///     Gets the size of the rack based on its form factor.
        /// </summary>
        /// <param name="rackForm">The rack form factor.</param>
        /// <param name="productService">The product service.</param>
        /// <returns>The transform of the rack.</returns>
        public static Transform GetRackSize(string rackForm, IProductService productService)
        {
            // The rack height comes from product data for the form factor, converted to
            // millimetres, while the width is fixed at 483.
            ValueWithUnit rackHeightValueWithUnit = productService.GetArticlePropertyValue(rackForm, "Height");

            return new Transform
                   {
                       Height = rackHeightValueWithUnit.AsUnit(Unit.MilliMeter).AsDouble(),
                       Width = 483
                   };
        }

        /// <summary>
        ///     Gets the size of the device via the calculating the constants with the formulas and the product type of the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="heightConstant">The height constant.</param>
        /// <param name="widthConstant">The width constant.</param>
        /// <param name="productService">The product service.</param>
        /// <param name="calculationServiceLocator">The calculation service locator.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns>The transform (size) of the device.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown when <paramref name="device"/> is <c>null</c>.</exception>
        public static Transform GetDeviceSize(Device device, string heightConstant, string widthConstant, IProductService productService, ICalculationServiceLocator calculationServiceLocator, ISolutionGraph solutionGraph)
        {
            if (null == device)
            {
                throw new ArgumentNullException("device");
            }

            // The calculation service depends on the device's product type; both size constants
            // are then evaluated against the same device and graph.
            ICalculationService calculationService = calculationServiceLocator.GetCalculationService(device.ProductType, productService);

            return new Transform
                   {
                       Height =
                           calculationService.CalculateValueWithUnit(heightConstant, device, solutionGraph).AsUnit(Unit.MilliMeter).AsDouble(),
                       Width =
                           calculationService.CalculateValueWithUnit(widthConstant, device, solutionGraph).AsUnit(Unit.MilliMeter).AsDouble()
                   };
        }
    }
}
