// Stand-in for ComponentOne's C1.WPF.C1DragDropManager, DragDropEventArgs and DragDropEffect, written from
// their callers: registered drag sources start a drag when the mouse is pressed and moved; while dragging, the
// drop target under the mouse gets DragEnter/DragOver/DragLeave, and releasing the mouse over a target whose
// handlers left an effect other than None raises DragDrop. Source and target markers live on an overlay canvas.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace C1.WPF
{
    [Flags]
    public enum DragDropEffect
    {
        None = 0,
        Move = 1,
        Copy = 2,
        Link = 4,
        All = Move | Copy | Link
    }

    public class DragDropEventArgs : EventArgs
    {
        private readonly MouseEventArgs _mouseArgs;

        internal DragDropEventArgs(UIElement dragSource, UIElement dropTarget, DragDropEffect effect, MouseEventArgs mouseArgs)
        {
            DragSource = dragSource;
            DropTarget = dropTarget;
            Effect = effect;
            _mouseArgs = mouseArgs;
        }

        public UIElement DragSource { get; }

        public UIElement DropTarget { get; }

        public DragDropEffect Effect { get; set; }

        public bool Handled { get; set; }

        public Point GetPosition(UIElement relativeTo) => _mouseArgs?.GetPosition(relativeTo) ?? default;
    }

    public delegate void DragDropEventHandler(object source, DragDropEventArgs e);

    public class C1DragDropManager
    {
        private readonly Dictionary<UIElement, DragDropEffect> _sources = new Dictionary<UIElement, DragDropEffect>();
        private readonly HashSet<UIElement> _targets = new HashSet<UIElement>();
        private UIElement _pressed;
        private UIElement _dragSource;
        private UIElement _currentTarget;
        private DragDropEffect _effect;

        public C1DragDropManager()
        {
            Canvas = new Canvas { IsHitTestVisible = false };
            SourceMarker = new Border();
            TargetMarker = new Border();
            Canvas.Children.Add(new Border { Child = TargetMarker });
        }

        public event DragDropEventHandler DragStart;

        public event DragDropEventHandler DragEnter;

        public event DragDropEventHandler DragOver;

        public event DragDropEventHandler DragLeave;

        public event DragDropEventHandler DragDrop;

        public Canvas Canvas { get; }

        public Border SourceMarker { get; }

        public Border TargetMarker { get; }

        public void RegisterDragSource(UIElement source, DragDropEffect allowedEffects, ModifierKeys modifiers, bool shiftMoves = false)
        {
            if (_sources.TryAdd(source, allowedEffects))
            {
                source.PreviewMouseLeftButtonDown += OnSourceMouseDown;
                source.PreviewMouseMove += OnMouseMove;
                source.PreviewMouseLeftButtonUp += OnMouseUp;
            }
        }

        public void UnregisterDragSource(UIElement source)
        {
            if (_sources.Remove(source))
            {
                source.PreviewMouseLeftButtonDown -= OnSourceMouseDown;
                source.PreviewMouseMove -= OnMouseMove;
                source.PreviewMouseLeftButtonUp -= OnMouseUp;
            }
        }

        public void RegisterDropTarget(UIElement target, bool register)
        {
            if (register)
            {
                _targets.Add(target);
            }
            else
            {
                _targets.Remove(target);
            }
        }

        private void OnSourceMouseDown(object sender, MouseButtonEventArgs e) => _pressed = (UIElement)sender;

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_pressed == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            if (_dragSource == null)
            {
                _dragSource = _pressed;
                _effect = _sources[_dragSource];
                _pressed.CaptureMouse();
                DragStart?.Invoke(this, new DragDropEventArgs(_dragSource, null, _effect, e));
            }
            var target = FindTarget(e);
            if (target != _currentTarget)
            {
                if (_currentTarget != null)
                {
                    DragLeave?.Invoke(this, new DragDropEventArgs(_dragSource, _currentTarget, _effect, e));
                }
                _currentTarget = target;
                if (target != null)
                {
                    var enter = new DragDropEventArgs(_dragSource, target, _effect, e);
                    DragEnter?.Invoke(this, enter);
                    _effect = enter.Effect;
                }
            }
            if (target != null)
            {
                var over = new DragDropEventArgs(_dragSource, target, _effect, e);
                DragOver?.Invoke(this, over);
                _effect = over.Effect;
            }
        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            var source = _dragSource;
            var target = _currentTarget;
            _pressed = null;
            _dragSource = null;
            _currentTarget = null;
            if (source == null)
            {
                return;
            }
            source.ReleaseMouseCapture();
            if (target != null && _effect != DragDropEffect.None)
            {
                DragDrop?.Invoke(this, new DragDropEventArgs(source, target, _effect, e));
            }
        }

        // The innermost registered drop target under the mouse.
        private UIElement FindTarget(MouseEventArgs e)
        {
            foreach (var target in _targets)
            {
                if (target.IsVisible && new Rect(target.RenderSize).Contains(e.GetPosition(target)) && !_targets.Any(inner => inner != target && inner.IsVisible && inner.IsDescendantOf(target) && new Rect(inner.RenderSize).Contains(e.GetPosition(inner))))
                {
                    return target;
                }
            }
            return null;
        }
    }
}
