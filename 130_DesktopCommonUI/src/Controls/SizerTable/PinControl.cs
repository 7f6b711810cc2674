/*
 * A draggable pin control. Moving the mouse with the left button down starts a drag that carries
 * the control itself under its type-name key. While the drag is over another pin, a move is
 * allowed only when the source is checked, the target is unchecked, the two differ and the
 * target's composition accepts it. On drop, the checked state passes from source to target, and
 * the target composition updates pin visibility. While the drag runs, a cursor loaded once from an
 * embedded resource replaces the default one.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Desktop.Common.UI.Controls.SizerTable
{
    public class PinControl : Control
    {
        /// <summary>
        /// Shared by all instances and loaded in the static constructor; stays null if the resource
        /// stream is not found.
        /// </summary>
        private static Cursor _customCursor;
        public static readonly DependencyProperty IsCheckedChangedCommandProperty = DependencyProperty.Register(nameof(IsCheckedChangedCommand), typeof(ICommand), typeof(PinControl), new PropertyMetadata(null));
        public static readonly DependencyProperty IsPinVisibleProperty = DependencyProperty.Register(nameof(IsPinVisible), typeof(bool), typeof(PinControl), new PropertyMetadata(false));
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool), typeof(PinControl), new PropertyMetadata(false));
        public static readonly DependencyProperty PropertyNameProperty = DependencyProperty.Register(nameof(PropertyName), typeof(string), typeof(PinControl), new PropertyMetadata(string.Empty));

        public event EventHandler IsCheckedChanged;
        static PinControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PinControl), new FrameworkPropertyMetadata(typeof(PinControl)));
            if (_customCursor == null)
            {
                var iconAssembly = Assembly.Load("Siemens.Sizer.Desktop.Common.UI");
                var iconLink = "Desktop.Common.UI.Icons.iconPinCursor.cur";
                using (var stream = iconAssembly.GetManifestResourceStream(iconLink))
                {
                    // A missing resource is tolerated: no cursor is created, and no exception is
                    // raised here.
                    if (stream != null)
                    {
                        _customCursor = new Cursor(stream);
                    }
                }
            }
        }

        public bool IsPinVisible
        {
            get => (bool)GetValue(IsPinVisibleProperty);
            set => SetValue(IsPinVisibleProperty, value);
        }

        public ICommand IsCheckedChangedCommand
        {
            get { return (ICommand)GetValue(IsCheckedChangedCommandProperty); }
            set { SetValue(IsCheckedChangedCommandProperty, value); }
        }
        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public string PropertyName
        {
            get => (string)GetValue(PropertyNameProperty);
            set => SetValue(PropertyNameProperty, value);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The move event is marked handled before the drag starts; DoDragDrop does not
                // return until the drag ends.
                e.Handled = true;

                var dragData = new DataObject();
                // The full type name is the data key that OnDragOver and OnDrop look for.
                dragData.SetData(typeof(PinControl).ToString(), this);

                DragDrop.DoDragDrop(this, dragData, DragDropEffects.Move);
            }
            base.OnPreviewMouseMove(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {

            // Only an element whose exact type is PinControl, with pin data present, is
            // considered; otherwise the effects and Handled flag are left unchanged.
            if (e.AllowedEffects.HasFlag(DragDropEffects.Move) && (e.Source).GetType() == typeof(PinControl) && e.Data.GetDataPresent(typeof(PinControl).ToString()))
            {
                PinControl target = (PinControl)e.Source;
                PinControl source = (PinControl)e.Data.GetData((typeof(PinControl).ToString()));
                // For example, dragging checked pin A onto unchecked pin B gives Move if the
                // composition agrees, while dragging onto a checked pin or onto A itself gives
                // None.
                if (!source.Equals(target) && source.IsChecked && !(target.IsChecked))
                {
                    var sourcePin = source.DataContext as ISizerDragDropComposition;
                    var targetPin = target.DataContext as ISizerDragDropComposition;
                    if (sourcePin != null && targetPin != null && targetPin.IsDraggableFrom(sourcePin, source.PropertyName, target.PropertyName))
                    {
                        e.Effects = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.None;
                    }
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
                // Handled is set whichever effect was chosen.
                e.Handled = true;
            }
            base.OnDragOver(e);
        }

        protected override void OnDrop(DragEventArgs e)
        {
            // Unlike OnDragOver, this test requires AllowedEffects to be exactly Move; drags
            // started by this control pass only Move, so both tests accept them.
            if (e.AllowedEffects == DragDropEffects.Move && e.Source.GetType() == typeof(PinControl) && e.Data.GetDataPresent(typeof(PinControl).ToString()))
            {
                PinControl source = (PinControl)e.Data.GetData((typeof(PinControl).ToString()));

                if (!source.Equals(this) && source.IsChecked && !(this.IsChecked))
                {
                    var sourcePin = source.DataContext as ISizerDragDropComposition;
                    var targetPin = DataContext as ISizerDragDropComposition;
                    // When both compositions exist, IsDraggableFrom decides. If either is missing,
                    // the checked state moves anyway, without the visibility update or the event.
                    if (sourcePin != null && targetPin != null)
                    {
                        if (targetPin.IsDraggableFrom(sourcePin, source.PropertyName, this.PropertyName))
                        {
                            // The source is cleared before the target is set, and only then are
                            // pin visibilities updated for the target's property name.
                            source.IsChecked = false;
                            this.IsChecked = true;
                            
                            targetPin.SetVisibilityToPins(this.PropertyName);

                            // IsChecked was just set to true, so whether the event is raised
                            // depends only on IsPinVisible.
                            if (this.IsPinVisible && this.IsChecked)
                            {
                                this.IsCheckedChanged?.Invoke(this, new EventArgs());
                            }
                        }
                    }
                    else
                    {
                        source.IsChecked = false;
                        this.IsChecked = true;
                    }
                }
            }
            base.OnDrop(e);
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            SetCursorToPin(this, e);
        }

        private void SetCursorToPin(object sender, GiveFeedbackEventArgs e)
        {
            // A Move effect shows the custom cursor; any other effect restores the default
            // cursors.
            if (e.Effects == DragDropEffects.Move)
            {
                e.UseDefaultCursors = false;
                Mouse.SetCursor(_customCursor);
            }
            else
            {
                e.UseDefaultCursors = true;
            }

            e.Handled = true;
        }



    }
}
