/*
 * Decides whether a sketch item may go inside a target or beside or above or below a neighbour,
 * walks the solution graph to find the container a moved item should land in, and shifts items to
 * free spots among their siblings. The public CanPlace overloads reduce the subject to a type
 * string and pass it through CheckSanity to one rule method per direction; rack rules also ask the
 * product service which device types belong to the rack's form. FindRelocateTarget first climbs
 * from the target until the centre of the proposed transform lies inside a container, then
 * descends into the children under that point, rewriting the ref transform into the chosen
 * container's coordinates. FitItem builds padded colliders for the item and its siblings, pushes
 * the item's collider past overlapping ones, then maps the collider back onto the item's position.
 * GetBoundingBox and the collision-frame methods report overall extents and the padding between an
 * item and its collision box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.ServiceLocation;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Sketches
{
    public static class SketchItemPlacementHelper
    {
        /// <summary>
        /// Vertical padding above and below racks when their colliders are built, both for the rack
        /// being fitted and for rack siblings in GetColliders.
        /// </summary>
        private const double DefaultRackMargin = 47.5;
        /// <summary>
        /// Padding on every side of a non-rack item's own collider in FitItem; sibling colliders
        /// use the literal 5 instead.
        /// </summary>
        private const double DefaultItemMargin = 5;
        /// <summary>
        /// Subtracted from a SketchItem parent's width to give the right-hand limit that FitItem
        /// hands to the fitting passes.
        /// </summary>
        private const double BorderMargin = 10;

        /// <summary>
        /// Returns the existing CollisionBox when it already exceeds the item plus margins in both
        /// dimensions; otherwise takes the smaller left/top edge and the larger width/height.
        /// Example: item X=20, Width=100, box X=20, Width=100, margin 5 gives X=15, Width=110.
        /// </summary>
        private static Transform CalculateCollider(SketchItem item, double marginVertical, double marginHorizontal)
        {
            if (item.CollisionBox.Height > item.Height + 2 * marginVertical && item.CollisionBox.Width > item.Width + 2 * marginHorizontal)
            {
                return item.CollisionBox;
            }

            var transform = new Transform
            {
                X = Math.Min(item.CollisionBox.X, item.X - marginHorizontal),
                Y = Math.Min(item.CollisionBox.Y, item.Y - marginVertical),
                Width = Math.Max(item.CollisionBox.Width, item.Width + 2 * marginHorizontal),
                Height = Math.Max(item.CollisionBox.Height, item.Height + 2 * marginVertical)
            };

            // Only reachable when the collision box dimension and the item dimension plus twice
            // the margin are both negative, for example with large negative margins.
            if (transform.Width < 0 || transform.Height < 0)
            {
                throw new ArgumentException("Margins lead to invalid collider size calculation results.");
            }

            return transform;
        }

        /// <summary>
        /// Catalog devices become "SketchDevice"; any other entry keeps its catalog id. Any id in
        /// the "SketchRacks" article group becomes "SketchRack". The device's type id, when a
        /// device is given, feeds the rack compatibility check.
        /// </summary>
        public static bool CanPlace(CatalogItem subject, Direction placement, Identifiable target, Identifiable parent, Device device = null)
        {
            var subjectType = subject.CatalogItemType == "Device" ? "SketchDevice" : subject.Id;
            if (ServiceLocator.Current.GetInstance<IProductService>().IsMemberOfArticleGroup(subjectType, "SketchRacks"))
            {
                subjectType = "SketchRack";
            }
            var deviceType = device?.DeviceTypeId;

            return CanPlace(subjectType, placement, target, parent, deviceType);
        }

        /// <summary>
        /// A placed item already carries its sketch type string, so no catalog mapping is needed
        /// here.
        /// </summary>
        public static bool CanPlace(SketchItem subject, Direction placement, Identifiable target, Identifiable parent, Device device = null)
        {
            var subjectType = subject.Type;
            var deviceType = device?.DeviceTypeId;

            return CanPlace(subjectType, placement, target, parent, deviceType);
        }

        /// <summary>
        /// Direction.None means placing inside the target. Left and Right depend only on the
        /// parent, Up and Down on the target and the parent. Any value outside the switch returns
        /// false.
        /// </summary>
        private static bool CanPlace(string subjectType, Direction placement, Identifiable target, Identifiable parent = null, string deviceType = null)
        {
            // if there is no item to place at or if item cannot be placed anywhere
            if (!CheckSanity(target, parent, subjectType))
            {
                return false;
            }

            switch (placement)
            {
                case Direction.None:
                    return CanPlaceInside(subjectType, target, deviceType);
                case Direction.Left:
                    return CanPlaceLeft(subjectType, parent, deviceType);
                case Direction.Up:
                    return CanPlaceAbove(subjectType, target, parent);
                case Direction.Right:
                    return CanPlaceRight(subjectType, parent, deviceType);
                case Direction.Down:
                    return CanPlaceBelow(subjectType, target, parent);
            }

            return false;
        }

        /// <summary>
        /// Stacking above a neighbour is allowed only inside a parent that is neither a rack nor a
        /// box, and only when neither the subject nor the neighbour is a box. CanPlaceBelow applies
        /// exactly the same rules.
        /// </summary>
        private static bool CanPlaceAbove(string subjectType, Identifiable neighbor, Identifiable parent)
        {
            if (null == parent)
            {
                return false;
            }

            if ("SketchBox" == subjectType)
            {
                return false;
            }

            if (parent is SketchRack)
            {
                return false;
            }

            if (parent is SketchBox || neighbor is SketchBox)
            {
                return false;
            }

            return true;
        }

        private static bool CanPlaceBelow(string subjectType, Identifiable neighbor, Identifiable parent)
        {
            if (null == parent)
            {
                return false;
            }

            if ("SketchBox" == subjectType)
            {
                return false;
            }

            if (parent is SketchRack)
            {
                return false;
            }

            if (parent is SketchBox || neighbor is SketchBox)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null device type places no restriction. Otherwise the device type must be among the
        /// article group members the product service returns for the rack's form, which is queried
        /// on every call.
        /// </summary>
        private static bool CanPlaceDeviceTypeOnRack(string deviceType, SketchRack target)
        {
            if (deviceType == null)
            {
                return true;
            }

            var candidates = ServiceLocator.Current.GetInstance<IProductService>().GetArticleGroupMembers(null, EditionsFilterMode.None, target.RackForm);
            return candidates.Contains(deviceType);
        }

        /// <summary>
        /// Containment table: devices and placeholders hold nothing; a rack holds only devices
        /// compatible with its form; a box holds devices, placeholders and racks; a sketch
        /// additionally holds boxes. Any other target, including null, holds nothing.
        /// </summary>
        private static bool CanPlaceInside(string subjectType, Identifiable target, string deviceType = null)
        {
            if (target is SketchDevice)
            {
                return false;
            }

            if (target is SketchPlaceholder)
            {
                return false;
            }

            if (target is SketchRack)
            {
                return subjectType == "SketchDevice" && CanPlaceDeviceTypeOnRack(deviceType, (SketchRack)target);
            }

            if (target is SketchBox)
            {
                return subjectType == "SketchDevice" || subjectType == "SketchPlaceholder" || subjectType == "SketchRack";
            }

            if (target is Sketch)
            {
                return subjectType == "SketchDevice" || subjectType == "SketchPlaceholder" || subjectType == "SketchRack" || subjectType == "SketchBox";
            }

            return false;
        }

        /// <summary>
        /// A Sketch parent is tested before the box-subject rule, so a box may sit beside items at
        /// sketch level. Inside a rack only compatible devices may be placed sideways, and inside a
        /// box nothing may. Other parents accept any subject.
        /// </summary>
        private static bool CanPlaceLeft(string subjectType, Identifiable parent, string deviceType = null)
        {
            if (null == parent)
            {
                return false;
            }

            if (parent is Sketch)
            {
                return true;
            }

            if ("SketchBox" == subjectType)
            {
                return false;
            }

            if (parent is SketchRack)
            {
                return "SketchDevice" == subjectType && CanPlaceDeviceTypeOnRack(deviceType, (SketchRack)parent);
            }

            if (parent is SketchBox)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rules as CanPlaceLeft, kept separate per direction.
        /// </summary>
        private static bool CanPlaceRight(string subjectType, Identifiable parent, string deviceType = null)
        {
            if (null == parent)
            {
                return false;
            }

            if (parent is Sketch)
            {
                return true;
            }

            if ("SketchBox" == subjectType)
            {
                return false;
            }

            if (parent is SketchRack)
            {
                return "SketchDevice" == subjectType && CanPlaceDeviceTypeOnRack(deviceType, (SketchRack)parent);
            }

            if (parent is SketchBox)
            {
                return false;
            }

            return true;
        }

        private static void CenterInParentHorizontally(SketchItem sketchItem, SketchItem parent)
        {
            // X is relative to the parent's origin. Example: parent width 200, item width 120
            // gives X=40; an item wider than its parent gets a negative X.
            sketchItem.X = (parent.Width - sketchItem.Width) / 2;
        }

        /// <summary>
        /// The target must be a Sketch or a SketchItem. Under a SketchContainer only a Sketch
        /// target passes. Otherwise the target's own type must still fit inside its parent, and the
        /// subject type must be a known sketch item type or "Sketch".
        /// </summary>
        private static bool CheckSanity(Identifiable identifiable, Identifiable parent, string subjectType, string deviceType = null)
        {
            if (!(identifiable is Sketch || identifiable is SketchItem))
            {
                return false;
            }

            // if the item to be placed at is a Sketch and nothing else
            if (parent is SketchContainer)
            {
                return identifiable is Sketch;
            }

            // check parent restrictions
            var parentSanity = parent == null || CanPlaceInside(identifiable.Type, parent, deviceType);
            var neighborSanity = SketchItemTypes.GetAllSketchItemTypes().Contains(subjectType) || "Sketch" == subjectType;
            return parentSanity && neighborSanity;
        }

        /// <summary>
        /// Descends from target through direct children whose transform covers the centre point. A
        /// child that can hold the subject becomes the result, and the transform is shifted into
        /// that child's coordinates. A child that cannot hold it is still searched further without
        /// changing the point. The loop ends when no child covers the point.
        /// </summary>
        private static Identifiable FindInnermostParentInward(ISolutionGraph graph, Identifiable target, SketchItem subject, ref Transform targetTransform)
        {
            // The centre becomes a zero-size transform. Example: X=10, Y=20, Width=40, Height=60
            // gives the point (30, 50).
            var targetPoint = new Transform(targetTransform.X + targetTransform.Width / 2, targetTransform.Y + targetTransform.Height / 2, 0, 0);
            var outerparent = target;
            Device device = null;
            if (subject is SketchDevice)
            {
                device = SketchItemHelper.GetDevice(graph, (SketchDevice)subject);
            }

            while (true)
            {
                // The subject is excluded so a moved item is never picked as its own container.
                // When children overlap, the first in graph order wins.
                target = graph.GetDirectChildren<SketchItem>(target, false).Except(new[] { subject }).ToList().FirstOrDefault(child => child.Transform.OverlapsWith(targetPoint));
                if (null == target)
                {
                    break;
                }

                if (CanPlaceInside(subject.Type, target, device?.DeviceTypeId))
                {
                    outerparent = target;

                    // recalc transform and target point within new found parent
                    var targetItem = (SketchItem)target;
                    // Subtracting the child's offset and rotation expresses the transform relative
                    // to the newly chosen parent, as the next level's children expect.
                    targetTransform.X -= targetItem.X;
                    targetTransform.Y -= targetItem.Y;
                    targetTransform.Rotation -= targetItem.Rotation;
                    targetPoint = new Transform(targetTransform.X + targetTransform.Width / 2, targetTransform.Y + targetTransform.Height / 2, 0, 0);
                }
            }

            return outerparent;
        }

        /// <summary>
        /// The transform is taken as local to target. When its centre lies outside target's area,
        /// the method climbs to valid ancestors until the point falls inside one or a Sketch is
        /// reached. A Sketch is returned without an area test.
        /// </summary>
        private static Identifiable FindInnermostParentOutward(ISolutionGraph graph, Identifiable target, SketchItem subject, ref Transform targetTransform)
        {
            if (target is Sketch)
            {
                return target;
            }

            if (!(target is SketchItem))
            {
                throw new SolutionGraphException("Did not find a Sketch while traversing SketchItem's parents.");
            }

            Device device = null;
            if (subject is SketchDevice)
            {
                device = SketchItemHelper.GetDevice(graph, (SketchDevice)subject);
            }

            var targetPoint = new Transform(targetTransform.X + targetTransform.Width / 2, targetTransform.Y + targetTransform.Height / 2, 0, 0);
            // The area starts at the origin because targetTransform is already in target's local
            // coordinates.
            var targetArea = new Transform(0, 0, ((SketchItem)target).Width, ((SketchItem)target).Height);

            while (!targetPoint.OverlapsWith(targetArea))
            {
                target = FindNextValidTargetOutward(graph, subject, device, target, ref targetTransform);

                if (target is Sketch)
                {
                    return target;
                }

                targetPoint = new Transform(targetTransform.X + targetTransform.Width / 2, targetTransform.Y + targetTransform.Height / 2, 0, 0);
                targetArea = new Transform(0, 0, ((SketchItem)target).Width, ((SketchItem)target).Height);
            }

            return target;
        }

        /// <summary>
        /// Moves up at least one level and keeps climbing while the ancestor cannot hold the
        /// subject. At each step the transform is converted into the parent's coordinates, so on
        /// return it is relative to the returned target.
        /// </summary>
        private static Identifiable FindNextValidTargetOutward(ISolutionGraph graph, SketchItem subject, Device device, Identifiable target, ref Transform targetTransform)
        {
            do
            {
                // The current level's transform must be applied before target is replaced by its
                // parent, otherwise each level's offset would be taken from the wrong item.
                targetTransform.Translate(((SketchItem)target).Transform).Rotate(((SketchItem)target).Transform);
                target = graph.GetParent(target);

                if (target is Sketch)
                {
                    return target;
                }

                if (!(target is SketchItem))
                {
                    throw new SolutionGraphException("Did not find a Sketch while traversing SketchItem's parents.");
                }
            } while (!CanPlaceInside(subject.Type, target, device?.DeviceTypeId));

            return target;
        }

        /// <summary>
        /// Outward first, so the point is expressed inside a real container, then inward to the
        /// deepest container under it. The caller's transform must be relative to the starting
        /// target and comes back relative to the returned one.
        /// </summary>
        public static Identifiable FindRelocateTarget(ISolutionGraph graph, Identifiable target, SketchItem subject, ref Transform targetTransform)
        {
            target = FindInnermostParentOutward(graph, target, subject, ref targetTransform);
            target = FindInnermostParentInward(graph, target, subject, ref targetTransform);

            return target;
        }

        /// <summary>
        /// Validates the target once with its real parent, then climbs until the subject fits
        /// inside. A Sketch ancestor is returned without testing, and leaving the sketch hierarchy
        /// throws.
        /// </summary>
        public static Identifiable FindValidContainer(ISolutionGraph graph, Identifiable target, SketchItem subject, Device device = null)
        {
            var parent = graph.GetParent(target);

            if (!CheckSanity(target, parent, subject.Type))
            {
                throw new ArgumentException("target and/or Type are not Sketch related entities.");
            }

            while (true)
            {
                // A null parent skips the parent-fit check in CheckSanity, so only the containment
                // rules of the current target are tested on each pass.
                if (CanPlace(subject, Direction.None, target, null, device))
                {
                    return target;
                }

                var newTarget = graph.GetParent(target);
                if (newTarget is Sketch)
                {
                    return newTarget;
                }

                if (!(newTarget is SketchItem))
                {
                    throw new SolutionGraphException("newTarget is not a valid ancestor of Type");
                }

                target = newTarget as SketchItem;
            }
        }

        /// <summary>
        /// Pushes the rectangle right in steps to each sibling's right edge until it overlaps
        /// nothing or perPassFunc accepts it. Returns false as soon as the right edge passes
        /// maxValues.X. Example: X=0, Width=50 against overlapping siblings ending at 40 and 100
        /// moves to 40, then 100; with maxValues.X=140, 150 exceeds it and the result is false.
        /// </summary>
        private static bool FitHorizontal(Transform toFitTransform, ICollection<Transform> siblingTransforms, Transform maxValues, Func<Transform, ICollection<Transform>, Transform, bool> perPassFunc)
        {
            // Only siblings sharing a vertical band can block a horizontal move; deduplicating by
            // right edge keeps one step per distinct edge; the overlap check below still tests
            // every sibling.
            var sortedSiblings = siblingTransforms.Where(toFitTransform.OverlapsVertically).OrderBy(transform => transform.X + transform.Width).DistinctBy(transform => transform.X + transform.Width).ToList();
            // Work happens on a copy, so a failed fit leaves the caller's transform unchanged.
            var resultTransform = new Transform(toFitTransform.X, toFitTransform.Y, toFitTransform.Width, toFitTransform.Height);
            foreach (var neighbor in sortedSiblings)
            {
                if (!resultTransform.OverlapsHorizontally(neighbor) && !siblingTransforms.Where(resultTransform.OverlapsWith).Any())
                {
                    break;
                }

                if (perPassFunc != null && perPassFunc(resultTransform, siblingTransforms, maxValues))
                {
                    break;
                }

                // The rectangle only moves right, never back left.
                if (neighbor.X + neighbor.Width > resultTransform.X)
                {
                    resultTransform.X = neighbor.X + neighbor.Width;
                }

                if (maxValues != null && resultTransform.X + resultTransform.Width > maxValues.X)
                {
                    return false;
                }
            }

            // Copying back field by field keeps the caller's object, which FitVertical relies on
            // when it passes its own working rectangle here.
            toFitTransform.X = resultTransform.X;
            toFitTransform.Y = resultTransform.Y;
            toFitTransform.Width = resultTransform.Width;
            toFitTransform.Height = resultTransform.Height;
            return true;
        }

        private static bool FitHorizontal(Transform toFitTransform, ICollection<Transform> siblingTransforms, Transform maxValues = null)
        {
            return FitHorizontal(toFitTransform, siblingTransforms, maxValues, null);
        }

        /// <summary>
        /// For parents other than boxes, only X changes: the item moves to the right edge of the
        /// rightmost sibling. Example: siblings at 0–50 and 60–120 give X=120. Without siblings
        /// nothing changes. Inside a box, racks and other items have their own fitting.
        /// </summary>
        public static void FitItem(SketchItem item, Identifiable parent, ISolutionGraph solutionGraph)
        {
            var siblings = solutionGraph.GetDirectChildren<SketchItem>(parent, false).Except(new[] { item }).ToList();

            // we don't need to enforce any constraints for containers other than SketchBox
            if (!(parent is SketchBox))
            {
                if (siblings.Any())
                {
                    item.Transform.X = siblings.Max(sibling => sibling.X + sibling.Width);
                }

                return;
            }

            SketchRack rack;
            if ((rack = item as SketchRack) != null)
            {
                FitRack(rack, (SketchBox)parent, siblings);
            }
            else
            {
                FitItem(item, parent, siblings);
            }
        }

        /// <summary>
        /// Clamps the item to at least 15 from the top-left, fits a padded collider and then moves
        /// the item by the same amount the collider moved.
        /// </summary>
        private static void FitItem(SketchItem item, Identifiable parent, IEnumerable<SketchItem> siblings)
        {
            // calc get closest free spot
            if (item.X < 15)
            {
                item.X = 15;
            }

            if (item.Y < 15)
            {
                item.Y = 15;
            }

            var collider = CalculateCollider(item, DefaultItemMargin, DefaultItemMargin);
            // Offset between collider and item. Example: item X=15 with margin 5 gives collider
            // X=10 and relation X=-5, so after fitting item X = collider X + 5.
            var relation = new Transform(collider.X - item.X, collider.Y - item.Y);
            var siblingColliders = GetColliders(siblings.ToList());

            var maxWidth = double.PositiveInfinity;
            var maxHeight = double.PositiveInfinity; // content is scrollable
            if (parent is SketchItem)
            {
                maxWidth = ((SketchItem)parent).Width - BorderMargin;
            }

            // Before each downward step, FitHorizontal tries to slide the collider right within
            // maxWidth. The first sideways success ends the search. With infinite maxHeight the
            // vertical pass cannot fail, so its result is ignored.
            FitVertical(collider, siblingColliders.ToList(), new Transform(maxWidth, maxHeight), FitHorizontal);

            item.Transform.X = collider.X - relation.X;
            item.Transform.Y = collider.Y - relation.Y;
        }

        /// <summary>
        /// Racks are centred horizontally and only pushed down, starting no higher than 57.5. Their
        /// collider has vertical padding only, and no lower limit applies.
        /// </summary>
        private static void FitRack(SketchRack rack, SketchItem parent, IEnumerable<SketchItem> siblings)
        {
            // x is always centered in parent
            CenterInParentHorizontally(rack, parent);
            // calc get closest free spot
            if (rack.Y < 57.5)
            {
                rack.Y = 57.5;
            }

            var collider = CalculateCollider(rack, DefaultRackMargin, 0);
            var relation = new Transform(collider.X - rack.X, collider.Y - rack.Y);
            var siblingColliders = GetColliders(siblings.ToList());

            FitVertical(collider, siblingColliders.ToList());

            rack.Transform.X = collider.X - relation.X;
            rack.Transform.Y = collider.Y - relation.Y;
        }

        private static bool FitVertical(Transform toFitTransform, ICollection<Transform> siblingTransforms, Transform maxValues = null) {
            return FitVertical(toFitTransform, siblingTransforms, maxValues, null);
        }

        /// <summary>
        /// Pushes the rectangle down in steps to each sibling's bottom edge, among siblings sharing
        /// its horizontal span and ordered by bottom edge. Returns false once the bottom passes
        /// maxValues.Y. Otherwise the final rectangle is written back.
        /// </summary>
        private static bool FitVertical(Transform toFitTransform, ICollection<Transform> siblingTransforms, Transform maxValues, Func<Transform, ICollection<Transform>, Transform, bool> perPassFunc)
        {
            var sortedSiblings = siblingTransforms.Where(toFitTransform.OverlapsHorizontally).OrderBy(transform => transform.Y + transform.Height).DistinctBy(transform => transform.Y + transform.Height).ToList();
            var resultTransform = new Transform(toFitTransform.X, toFitTransform.Y, toFitTransform.Width, toFitTransform.Height);
            foreach (var neighbor in sortedSiblings)
            {
                // perPassFunc receives resultTransform itself, so when FitHorizontal succeeds its
                // new X is kept and the loop stops at the current Y.
                if (perPassFunc != null && perPassFunc(resultTransform, siblingTransforms, maxValues))
                {
                    break;
                }

                // Unlike the horizontal pass, this uses a full overlap test with the neighbour,
                // checked after perPassFunc has had its chance.
                if (!resultTransform.OverlapsWith(neighbor) && !siblingTransforms.Where(resultTransform.OverlapsWith).Any())
                {
                    break;
                }

                if (neighbor.Y + neighbor.Height > resultTransform.Y)
                {
                    resultTransform.Y = neighbor.Y + neighbor.Height; // adjust rect to free space
                }

                if (maxValues != null && resultTransform.Y + resultTransform.Height > maxValues.Y)
                {
                    return false;
                }
            }

            toFitTransform.X = resultTransform.X;
            toFitTransform.Y = resultTransform.Y;
            toFitTransform.Width = resultTransform.Width;
            toFitTransform.Height = resultTransform.Height;
            return true;
        }

        /// <summary>
        /// Recursive. Child boxes are in this item's coordinates, so they are shifted by item.X/Y
        /// before merging; rotation is ignored. Example: item (10,10,100,50) with child box
        /// (90,0,40,20) gives maxX = max(110, 140) = 140.
        /// </summary>
        public static Transform GetBoundingBox(ISolutionGraph graph, SketchItem item)
        {
            var childBounds = graph.GetDirectChildren<SketchItem>(item, false).Select(child => GetBoundingBox(graph, child)).ToList();
            if (!childBounds.Any())
            {
                return new Transform(item.X, item.Y, item.Width, item.Height);
            }

            var maxX = Math.Max(item.X + item.Width, childBounds.Max(box => box.X + item.X + box.Width));
            var maxY = Math.Max(item.Y + item.Height, childBounds.Max(box => box.Y + item.Y + box.Height));
            var minX = Math.Min(item.X, childBounds.Min(box => box.X + item.X));
            var minY = Math.Min(item.Y, childBounds.Min(box => box.Y + item.Y));

            return new Transform(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// A sketch has no area of its own, so only its children count; an empty sketch yields a
        /// zero box at the origin.
        /// </summary>
        public static Transform GetBoundingBox(ISolutionGraph graph, Sketch item)
        {
            var childBounds = graph.GetDirectChildren<SketchItem>(item, false).Select(child => GetBoundingBox(graph, child)).ToList();
            if (!childBounds.Any())
            {
                return new Transform(0, 0, 0, 0);
            }

            var maxX = childBounds.Max(box => box.X + box.Width);
            var maxY = childBounds.Max(box => box.Y + box.Height);
            var minX = childBounds.Min(box => box.X);
            var minY = childBounds.Min(box => box.Y);

            return new Transform(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Rack siblings get rack vertical padding and 5 sideways; all others get 5 on every side.
        /// Racks come first, which decides which collider DistinctBy keeps when edges coincide.
        /// </summary>
        private static IEnumerable<Transform> GetColliders(ICollection<SketchItem> items)
        {
            var racks = items.Where(item => item is SketchRack).ToList();
            var rackColliders = racks.Select(item => CalculateCollider(item, DefaultRackMargin, 5));
            var itemColliders = items.Except(racks).Select(item => CalculateCollider(item, 5, 5));
            return rackColliders.Concat(itemColliders);
        }

        /// <summary>
        /// Returns the difference between the given <see cref="SketchItem">SketchItems</see> <see cref="SketchItem.Transform"/> and <see cref="SketchItem.CollisionBox"/>'s bottom right.
        /// </summary>
        /// <param name="item">The <see cref="SketchItem"/> that's <see cref="SketchItem.Transform"/> should be subtracted from its <see cref="SketchItem.CollisionBox"/>.</param>
        /// <returns>The result of the subtraction of the <see cref="SketchItem"/>'s <see cref="SketchItem.Transform"/> from its <see cref="SketchItem.CollisionBox"/>.</returns>
        public static Transform GetCollisionFrameBottomRight(SketchItem item)
        {
            // When the two compare equal there is no frame. Example: item X=20, Width=100, box
            // X=15, Width=110 gives a left frame of 5 and a right frame of 110-100-5=5.
            if (item.Transform == item.CollisionBox)
            {
                return new Transform(0, 0, 0, 0);
            }

            var topLeftFrame = GetCollisionFrameTopLeft(item);
            var width = item.CollisionBox.Width - item.Width - topLeftFrame.Width;
            var height = item.CollisionBox.Height - item.Height - topLeftFrame.Height;
            return new Transform(0, 0, width, height);
        }

        /// <summary>
        /// Returns the difference between the <see cref="SketchItem">SketchItems</see> X, Y coordinates and its <see cref="SketchItem.CollisionBox"/>'s X, Y coordinates.
        /// </summary>
        /// <param name="item">The <see cref="SketchItem"/> that's X, Y coordinates should be subtracted from its <see cref="SketchItem.CollisionBox"/>.</param>
        /// <returns>The result of the subtraction of the <see cref="SketchItem"/>'s <see cref="SketchItem.Transform"/> X, Y coordinates from its <see cref="SketchItem.CollisionBox"/>.</returns>
        public static Transform GetCollisionFrameTopLeft(SketchItem item)
        {
            // Positive values mean the collision box extends left of or above the item.
            if (item.Transform == item.CollisionBox)
            {
                return new Transform(0, 0, 0, 0);
            }

            return new Transform(0, 0, item.X - item.CollisionBox.X, item.Y - item.CollisionBox.Y);
        }

        /// <summary>
        /// In CanPlace, None means inside the target; the other values mean beside, above or below
        /// a neighbour within the parent.
        /// </summary>
        public enum Direction
        {
            None,
            Left,
            Up,
            Right,
            Down
        }
    }
}
