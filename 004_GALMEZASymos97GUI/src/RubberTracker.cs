/*
 * Lets the user rubber-band a point, line, chained line, rectangle or filled box with the mouse
 * over one control, or move and resize an existing rectangle by its edges and corners. It hooks
 * the first control's MouseDown, MouseMove and MouseUp handlers and moves between NoAction, Create
 * and Edit states. While a gesture runs it draws the shape with XOR ControlPaint calls, so drawing
 * the same rectangle twice erases it. It reports progress, success and cancellation through
 * events. The second control supplies the visible scrolled area that clamps the pointer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/*--------------------------------------------------------------------------
// RubberTracker 
// Uso:
// a. Crear un objeto RubberTracker :
//    RubberTracker o = new RubberTracker(a, b)
//    Donde a es el control sobre el que se hará el seguimiento del 
//    puntero del ratón, y b el control donde se haya aplicado 
//    el desplazamiento con Scroll, por ejemplo un 
//    control GroupBox o Panel.
//
// b. establecer los eventos que nos interesan
// 
// c. Llamar a o.Create o a o.Edit (con el rectángulo a editar) 
//---------------------------------------------------------------------------*/
   
namespace GALMEZA.Symos97.GUI
{
    public class RubberTracker
    {
        /// <summary>
        /// The default cursor is taken from the tracked control and restored on every return to
        /// NoAction; the five create cursors stay Cursors.Default until the owner sets them.
        /// </summary>
        private Cursor _CursorsDefault = Cursors.Default;
        private Cursor _CursorsCreatePoint = Cursors.Default;
        private Cursor _CursorsCreateLine = Cursors.Default;
        private Cursor _CursorsCreateLineContinual = Cursors.Default;
        private Cursor _CursorsCreateRectangle = Cursors.Default;
        private Cursor _CursorsCreateBox = Cursors.Default;
        
        #region Declaración de Delegados y Eventos
        /// <summary>
        /// Started fires on the press that begins a gesture, Progressed on each drag move,
        /// ProgressStep on each button release during Edit, Succeed and Cancelled when a gesture
        /// ends, and StateChanged on every real state change.
        /// </summary>
        public delegate void ActionStartedCallBack(object sender, Point point, RubberTrackerState state);
        public event ActionStartedCallBack OnActionStartedEvent;
        public delegate void ActionProgressedCallBack(object sender, Rectangle rectangle, RubberTrackerState state);
        public event ActionProgressedCallBack OnActionProgressedEvent;
        public delegate void ActionProgressStepCallBack(object sender, Rectangle rectangle, RubberTrackerState state);
        public event ActionProgressStepCallBack OnActionProgressStepEvent;
        public delegate void ActionSucceedCallBack(object sender, Rectangle rectangle, RubberTrackerState state);
        public event ActionSucceedCallBack OnActionSucceedEvent;
        public delegate void ActionCancelledCallBack(object sender, Rectangle rectangle, RubberTrackerState state);
        public event ActionCancelledCallBack OnActionCancelledEvent;
        public delegate void StateChangedCallBack(object sender, RubberTrackerState oldState, RubberTrackerState newState);
        public event StateChangedCallBack OnStateChangedEvent;

        #endregion
        #region Métodos y Funciones de las Propiedades

        public enum RubberTrackerStyle
        {
            Line,
            LineContinual,
            Rectangle,
            Point,
            Box
        }        
        public enum RubberTrackerState
        {
            NoAction,
            Create,
            Edit
        }
        /// <summary>
        /// The active handle while editing: Move drags the whole rectangle, each SizeXX moves the
        /// named corner or edge, and None means the pointer is outside the rectangle.
        /// </summary>
        private enum EditMode
        {
            None,
            Move,
            SizeNW,
            SizeNE,
            SizeSE,
            SizeSW,
            SizeN,
            SizeE,
            SizeS,
            SizeW
        }
        
        public Cursor CursorsCreatePoint
        {
            get
            {
                return _CursorsCreatePoint;
            }
            set
            {
                _CursorsCreatePoint = value;
            }
        }
        public Cursor CursorsCreateLine
        {
            get
            {
                return _CursorsCreateLine;
            }
            set
            {
                _CursorsCreateLine = value;
            }
        }
        public Cursor CursorsCreateLineContinual
        {
            get
            {
                return _CursorsCreateLineContinual;
            }
            set
            {
                _CursorsCreateLineContinual = value;
            }
        }
        public Cursor CursorsCreateRectangle
        {
            get
            {
                return _CursorsCreateRectangle;
            }
            set
            {
                _CursorsCreateRectangle = value;
            }
        }
        public Cursor CursorsCreateBox
        {
            get
            {
                return _CursorsCreateBox;
            }
            set
            {
                _CursorsCreateBox = value;
            }
        }
        #endregion
        #region Declaración de Variables Globales
        
        /// <summary>
        /// The rectangle is a signed vector for the line styles: Location is the start and (Right,
        /// Bottom) the end, so negative width or height is allowed. m_LastRectangle is the copy
        /// that was last XOR-drawn, kept so it can be erased before the next draw.
        /// </summary>
        private Rectangle m_Rectangle = new Rectangle(0, 0, 0, 0);
        private Rectangle m_LastRectangle = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// The offset from the rectangle's top-left to the press point, so a Move keeps the grab
        /// point under the cursor.
        /// </summary>
        private Size m_Diference = new Size();
        /// <summary>
        /// The width in pixels of the corner and edge handles, and the maximum distance from a line
        /// at which it still counts as grabbed.
        /// </summary>
        private int m_Tolerance = 4;
        private Point m_StartPoint = new Point(0, 0);
        private Point m_EndPoint = new Point(0, 0);
        private Point m_LastEndPoint = new Point(0, 0);
        /// <summary>
        /// The end of the last committed chained-line segment, used as the start of the next one
        /// when a click publishes a segment of zero size.
        /// </summary>
        private Point m_LastPointContinual = new Point(0, 0);
        #endregion

        private Control _Control1;
        private Control _Control2;
        private bool m_Enabled;
        private RubberTrackerStyle m_Style;
        private RubberTrackerState m_State;
        private EditMode m_EditMode;
        /// <summary>
        /// True between the press that fixes a start point in Create and the release or cancel that
        /// ends the drag.
        /// </summary>
        private bool m_StartPointIsSetting;

        #region Métodos

        /// <summary>
        /// With a null first control nothing is stored and Enabled stays false, so Create and Edit
        /// then do nothing.
        /// </summary>
        public RubberTracker(Control control1, Control control2)
        {
            if (control1 != null)
            {
                _Control1 = control1;
                _Control2 = control2;
                _CursorsDefault = _Control1.Cursor;
                this.Enabled = true;
            }
        }
        /// <summary>
        /// Call this after changing the tracked control's cursor from outside, otherwise the next
        /// return to NoAction restores the old cursor.
        /// </summary>
        public void Control1CursorChanged()
        {
            _CursorsDefault = _Control1.Cursor;
        }        
        /// <summary>
        /// A left press either fixes a start point (Create) or grabs a handle (Edit). Any other
        /// button, or a press while a start point is already set, cancels the gesture.
        /// </summary>
        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_State != RubberTrackerState.NoAction)
            {
                if (m_StartPointIsSetting == false && e.Button == MouseButtons.Left)
                {
                    switch (m_State)
                    {
                        // The start point is the press position with zero size. Copying it into
                        // m_LastRectangle makes the first drag move erase a zero-size shape
                        // instead of a stale one.
                        case RubberTrackerState.Create:
                            m_Rectangle.X = e.X;
                            m_Rectangle.Y = e.Y;
                            m_Rectangle.Width = 0;
                            m_Rectangle.Height = 0;
                            m_LastRectangle = m_Rectangle;
                            m_StartPointIsSetting = true;
                            if (OnActionStartedEvent != null)
                            {
                                OnActionStartedEvent(this, new Point(e.X, e.Y), m_State);
                            }
                            // A point needs no drag, so the press itself completes it and
                            // publishes a zero-size rectangle at the press position.
                            if (m_Style == RubberTrackerStyle.Point)
                            {
                                ActionSucceed();
                            }
                            break;
                        case RubberTrackerState.Edit:
                            if (m_EditMode != EditMode.None)
                            {
                                // Corner modes take their cursor from GetCursor(), which passes a
                                // zero size, so NW/SE get SizeNWSE and NE/SW get SizeNESW whatever
                                // the rectangle's signs.
                                if (m_EditMode == EditMode.SizeNW || m_EditMode == EditMode.SizeNE || m_EditMode == EditMode.SizeSE || m_EditMode == EditMode.SizeSW)
                                {
                                    _Control1.Cursor = GetCursor();
                                }
                                // For a rectangle at (10,10) pressed at (25,18) this stores
                                // (15,8), which the Move case subtracts from later pointer
                                // positions.
                                m_Diference = new Size(e.X - m_Rectangle.X, e.Y - m_Rectangle.Y);
                                if (OnActionStartedEvent != null)
                                {
                                    OnActionStartedEvent(this, new Point(e.X, e.Y), m_State);
                                }
                            }
                            else
                            {
                                // A press outside every handle ends editing and publishes the
                                // current rectangle as the result.
                                ActionSucceed();
                            }
                            break;
                    }
                }
                else
                {
                    // A right click, or a second press while dragging, ends the gesture through
                    // the cancel path.
                    ActionCancelled();
                }
            }
        }
        /// <summary>
        /// In Create, releasing the button ends the drag. In Edit it only reports the finished
        /// step, and editing continues until a press outside the rectangle or a call to Accept or
        /// Cancel.
        /// </summary>
        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_StartPointIsSetting && m_State == RubberTrackerState.Create)
            {
                // Chained lines publish the segment and then restart Create with a zero-size
                // rectangle at the segment's end. The next segment then follows the pointer with
                // no button held.
                if (m_Style == RubberTrackerStyle.LineContinual)
                {
                    ActionSucceed();
                    m_Rectangle = new Rectangle(m_Rectangle.Right, m_Rectangle.Bottom, 0, 0);
                    // ActionSucceed has just XOR-erased this segment, and this second XOR draws it
                    // again.
                    RubberDraw(m_LastRectangle);
                    this.Create();
                }
                else
                {
                    ActionSucceed();
                }
            }
            else if (!m_StartPointIsSetting && m_State == RubberTrackerState.Edit)
            {
                if (OnActionProgressStepEvent != null)
                {
                    OnActionProgressStepEvent(this, m_Rectangle, m_State);
                }
            }
        }
        /// <summary>
        /// The pointer is clamped into the visible scrolled area only while an action is active.
        /// Resizes use the clamped x and y, while Move uses the raw event position.
        /// </summary>
        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y;
            // The viewport is computed on every move, so it follows scrolling of the second
            // control during a drag.
            Rectangle VisibleRectangle = GetViewPort();
            if (m_State != RubberTrackerState.NoAction)
            {
                x = x < VisibleRectangle.X ? VisibleRectangle.X : x;
                y = y < VisibleRectangle.Y ? VisibleRectangle.Y : y;
                x = x > VisibleRectangle.Right ? VisibleRectangle.Right : x;
                y = y > VisibleRectangle.Bottom ? VisibleRectangle.Bottom : y;
            }
            // Each update erases the previous drawing by XOR-drawing it again, draws the new
            // shape, and remembers it for the next erase.
            switch (m_State)
            {
                case RubberTrackerState.Create:
                    if (e.Button == MouseButtons.Left && m_StartPointIsSetting == true)
                    {
                        m_Rectangle.Width = x - m_Rectangle.X;
                        m_Rectangle.Height = y - m_Rectangle.Y;

                        RubberDraw(m_LastRectangle);
                        RubberDraw(m_Rectangle);

                        m_LastRectangle = m_Rectangle;

                        ActionProgressed();
                    }
                    else if (e.Button == MouseButtons.None && m_Style == RubberTrackerStyle.LineContinual)
                    {
                        // With no button held, a chained line keeps following the pointer from the
                        // end of the last segment, as set by the MouseUp restart.
                        m_Rectangle.Width = x - m_Rectangle.X;
                        m_Rectangle.Height = y - m_Rectangle.Y;

                        RubberDraw(m_LastRectangle);
                        RubberDraw(m_Rectangle);

                        m_LastRectangle = m_Rectangle;

                        ActionProgressed();
                    }
                    break;
                case RubberTrackerState.Edit:
                    if (e.Button == MouseButtons.Left)
                    {
                        // The old shape is XOR-erased before the geometry changes and redrawn
                        // after, so exactly one copy stays on screen.
                        RubberDraw(m_Rectangle);
                        switch (m_EditMode)
                        {
                            case EditMode.Move:
                                // The rectangle's top-left is set at the pointer minus the grab
                                // offset. The size is unchanged.
                                m_Rectangle.Location = new Point(e.X - m_Diference.Width, e.Y - m_Diference.Height);
                                break;
                            case EditMode.SizeNW:
                                // Height is computed from the old Bottom before Y moves, so the
                                // bottom edge stays put. For (10,10,50,40) and y=20, Height
                                // becomes 50-20=30 and Y becomes 20, and Bottom stays 50.
                                m_Rectangle.Height = m_Rectangle.Bottom - y;
                                m_Rectangle.Y = y;
                                m_Rectangle.Width = m_Rectangle.Right - x;
                                m_Rectangle.X = x;
                                break;
                            case EditMode.SizeSE:
                                m_Rectangle.Width = x - m_Rectangle.X;
                                m_Rectangle.Height = y - m_Rectangle.Y;
                                break;
                            case EditMode.SizeNE:
                                m_Rectangle.Height = m_Rectangle.Bottom - y;
                                m_Rectangle.Y = y;
                                m_Rectangle.Width = x - m_Rectangle.X;
                                break;
                            case EditMode.SizeSW:
                                m_Rectangle.Height = y - m_Rectangle.Y;
                                m_Rectangle.Width = m_Rectangle.Right - x;
                                m_Rectangle.X = x;
                                break;
                            case EditMode.SizeN:
                                m_Rectangle.Height = m_Rectangle.Bottom - y;
                                m_Rectangle.Y = y;
                                break;
                            case EditMode.SizeS:
                                m_Rectangle.Height = y - m_Rectangle.Y;
                                break;
                            case EditMode.SizeW:
                                m_Rectangle.Width = m_Rectangle.Right - x;
                                m_Rectangle.X = x;
                                break;
                            case EditMode.SizeE:
                                m_Rectangle.Width = x - m_Rectangle.X;
                                break;
                        }
                        RubberDraw(m_Rectangle);
                        ActionProgressed();
                    }
                    else
                    {
                        // With no button held, only hit-testing runs: the handle under the pointer
                        // is found and the matching resize cursor is shown, using the rectangle's
                        // signed size.
                        m_EditMode = GetEditMode(m_Rectangle, new Point(e.X, e.Y));
                        _Control1.Cursor = GetCursor(m_EditMode, m_Rectangle.Size);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// ControlPaint's reversible drawing works in screen coordinates, so the client rectangle
        /// is converted first. Line styles draw from Location to (Right, Bottom), so a negative
        /// width or height flips the direction.
        /// </summary>
        private void RubberDraw(Rectangle rectangle)
        {
            Rectangle ViewRectangle = _Control1.RectangleToScreen(rectangle);
            switch (m_Style)
            {
                case RubberTrackerStyle.Point:
                    ControlPaint.DrawReversibleLine(ViewRectangle.Location, new Point(ViewRectangle.Right, ViewRectangle.Bottom), Color.Empty);
                    break;
                case RubberTrackerStyle.Line:
                    ControlPaint.DrawReversibleLine(ViewRectangle.Location, new Point(ViewRectangle.Right, ViewRectangle.Bottom), Color.Empty);
                    break;
                case RubberTrackerStyle.LineContinual:
                    ControlPaint.DrawReversibleLine(ViewRectangle.Location, new Point(ViewRectangle.Right, ViewRectangle.Bottom), Color.Empty);
                    break;
                case RubberTrackerStyle.Rectangle:
                    ControlPaint.DrawReversibleFrame(ViewRectangle, Color.Empty, FrameStyle.Dashed);
                    break;
                case RubberTrackerStyle.Box:
                    // Box XORs both a blue fill and a dashed frame, so a second call with the same
                    // rectangle removes both.
                    ControlPaint.FillReversibleRectangle(ViewRectangle, Color.Blue);
                    ControlPaint.DrawReversibleFrame(ViewRectangle, Color.Empty, FrameStyle.Dashed);
                    break;
            }
        }
        /// <summary>
        /// The result is in the coordinates of the second control's scrolled content. For content
        /// scrolled by (100,50), DisplayRectangle starts at (-100,-50), so with a 300x200 client
        /// area the viewport is (100,50,300,200).
        /// </summary>
        private Rectangle GetViewPort()
        {
            Rectangle VisibleRectangle;
            Point DisplacedPoint;
            Size VisibleSize;
            DisplacedPoint = new Point(-_Control2.DisplayRectangle.Left, -_Control2.DisplayRectangle.Top);
            {
                VisibleSize = new Size(_Control2.ClientRectangle.Width, _Control2.ClientRectangle.Height);
                VisibleRectangle = new Rectangle(DisplacedPoint, VisibleSize);
                return VisibleRectangle;
            }
        }
        /// <summary>
        /// Setting the current state again does nothing, so StateChanged fires only on real
        /// transitions. Leaving to NoAction also restores the default cursor before listeners run.
        /// </summary>
        private void ChangeState(RubberTrackerState newState)
        {
            if (m_State != newState)
            {
                if (newState == RubberTrackerState.NoAction)
                {
                    _Control1.Cursor = _CursorsDefault;
                }
                RubberTrackerState oldState = m_State;
                m_State = newState;
                if (OnStateChangedEvent != null)
                {
                    OnStateChangedEvent(this, oldState, newState);
                }
            }
        }
        /// <summary>
        /// The drawing is erased first. Listeners receive the state that was active (Create or
        /// Edit), because the switch to NoAction happens after the event.
        /// </summary>
        private void ActionCancelled()
        {
            RubberDraw(m_Rectangle);
            m_StartPointIsSetting = false;
            if (OnActionCancelledEvent != null)
            {
                OnActionCancelledEvent(this, m_Rectangle, m_State);
            }
            ChangeState(RubberTrackerState.NoAction);
        }
        /// <summary>
        /// The shape is erased and the start-point flag is cleared before the result is published,
        /// and the state returns to NoAction after the event.
        /// </summary>
        private void ActionSucceed()
        {
            Rectangle rectangleToPublish;
            rectangleToPublish = m_Rectangle;
            RubberDraw(m_Rectangle);

            m_StartPointIsSetting = false;
            if (m_Style == RubberTrackerStyle.LineContinual)
            {
                // A chained-line click with no drag leaves a zero-size rectangle, so the published
                // segment runs from the previous end point to the click. From (10,20) to a click
                // at (40,25) it publishes (10,20,30,5).
                if (m_Rectangle.Size == new Size(0, 0))
                {
                    rectangleToPublish = new Rectangle(m_LastPointContinual, new Size(m_Rectangle.X - m_LastPointContinual.X, m_Rectangle.Y - m_LastPointContinual.Y));
                    m_LastPointContinual = m_Rectangle.Location;
                }
                else
                {
                    // After a dragged segment, its far end becomes the start for a later
                    // click-published segment.
                    m_LastPointContinual = new Point(m_Rectangle.Right, m_Rectangle.Bottom);
                }
            }

            if (OnActionSucceedEvent != null)
            {
                OnActionSucceedEvent(this, rectangleToPublish, m_State);
            }
            ChangeState(RubberTrackerState.NoAction);
        }
        private void ActionProgressed()
        {
            if (OnActionProgressedEvent != null)
            {
                OnActionProgressedEvent(this, m_Rectangle, m_State);
            }
        }
        /// <summary>
        /// Hit-tests the point against the rectangle (edges included), then an inner area shrunk by
        /// the tolerance on each side, then the corner and edge strips in that band. For
        /// (0,0,100,50), the inner area is (4,4,92,42); (2,2) gives SizeNW and (50,2) gives SizeN.
        /// </summary>
        private EditMode GetEditMode(Rectangle rectangle, Point point)
        {
            EditMode aux = EditMode.None;
            if (ContainsWT(rectangle, point))
            {
                // Signed tolerances shrink the rectangle toward its own centre even when its width
                // or height is negative.
                int SignoWidth = m_Tolerance * Math.Sign(rectangle.Width);
                int SignoHeight = m_Tolerance * Math.Sign(rectangle.Height);
                Rectangle rectangle2 = rectangle;

                rectangle2.Inflate(-SignoWidth, -SignoHeight);
                // Inflate takes 2×tolerance, so a side of exactly 8 shrinks to 0 and is reset to
                // the tolerance to keep a grabbable inner area.
                if (rectangle2.Width == 0)
                {
                    rectangle2.Width = m_Tolerance;
                }
                if (rectangle2.Height == 0)
                {
                    rectangle2.Height = m_Tolerance;
                }
                if (Contains(rectangle2, point))
                {
                    // For a line, the inside of its bounding box counts as Move only near the
                    // diagonal that is the line itself.
                    if (m_Style == RubberTrackerStyle.Line)
                    {
                        if (Distance(rectangle2, point) <= m_Tolerance)
                        {
                            aux = EditMode.Move;
                        }
                    }
                    else
                    {
                        aux = EditMode.Move;
                    }
                }
                else
                {
                    // Corner squares have the tolerance as side and sit just inside each corner.
                    // The edge strips lie between the inner area and the outer border and are
                    // given with signed extents that Contains normalizes. Only NW and SE, the
                    // line's endpoints, apply to Line style.
                    Rectangle NW = new Rectangle(rectangle.X, rectangle.Y, SignoWidth, SignoHeight);
                    Rectangle NE = new Rectangle(rectangle.Right - SignoWidth, rectangle.Y, SignoWidth, SignoHeight);
                    Rectangle SE = new Rectangle(rectangle.Right - SignoWidth, rectangle.Bottom - SignoHeight, SignoWidth, SignoHeight);
                    Rectangle SW = new Rectangle(rectangle.X, rectangle.Bottom - SignoHeight, SignoWidth, SignoHeight);
                    Rectangle W = new Rectangle(rectangle2.Left, rectangle2.Top, -SignoWidth, rectangle2.Height);
                    Rectangle E = new Rectangle(rectangle2.Right, rectangle2.Top, SignoWidth, rectangle2.Height);
                    Rectangle N = new Rectangle(rectangle2.Left, rectangle2.Top, rectangle2.Width, -SignoHeight);
                    Rectangle S = new Rectangle(rectangle2.Left, rectangle2.Bottom, rectangle2.Width, SignoHeight);
                    if (ContainsWT(NW, point))
                    {
                        aux = EditMode.SizeNW;
                    }
                    else if (ContainsWT(NE, point) && m_Style != RubberTrackerStyle.Line)
                    {
                        aux = EditMode.SizeNE;
                    }
                    else if (ContainsWT(SE, point))
                    {
                        aux = EditMode.SizeSE;
                    }
                    else if (ContainsWT(SW, point) && m_Style != RubberTrackerStyle.Line)
                    {
                        aux = EditMode.SizeSW;
                    }
                    else if (ContainsWT(W, point) && m_Style != RubberTrackerStyle.Line)
                    {
                        aux = EditMode.SizeW;
                    }
                    else if (ContainsWT(E, point) && m_Style != RubberTrackerStyle.Line)
                    {
                        aux = EditMode.SizeE;
                    }
                    else if (ContainsWT(N, point) && m_Style != RubberTrackerStyle.Line)
                    {
                        aux = EditMode.SizeN;
                    }
                    else if (ContainsWT(S, point) && m_Style != RubberTrackerStyle.Line)
                    {
                        aux = EditMode.SizeS;
                    }
                }
            }
            
            return aux;
        }
        /// <summary>
        /// Picks the cursor for the current state: a style-specific cursor in Create, a handle
        /// cursor in Edit, and the default otherwise.
        /// </summary>
        private Cursor GetCursor()
        {
            if (m_State == RubberTrackerState.NoAction)
            {
                return _CursorsDefault;
            }
            else if (m_State == RubberTrackerState.Create)
            {
                
                switch (m_Style)
                {
                    case RubberTrackerStyle.Point:
                        return _CursorsCreatePoint;
                    case RubberTrackerStyle.Line:
                        return _CursorsCreateLine;
                    case RubberTrackerStyle.LineContinual:
                        return _CursorsCreateLineContinual;
                    case RubberTrackerStyle.Rectangle:
                        return _CursorsCreateRectangle;
                    case RubberTrackerStyle.Box:
                        return _CursorsCreateBox;
                }
            }
            else if (m_State == RubberTrackerState.Edit)
            {
                // With a zero size both signs are equal, so diagonal handles get their unflipped
                // cursors here.
                return GetCursor(m_EditMode, new Size(0, 0));
            }
            return _CursorsDefault;
        }
        /// <summary>
        /// Diagonal cursors flip when width and height have different signs, because the handle
        /// named NW then sits on a visually different corner. A size of (-50,30) with SizeNW gives
        /// SizeNESW.
        /// </summary>
        private Cursor GetCursor(EditMode editMode, Size size)
        {
            switch (editMode)
            {
                case EditMode.Move:
                    return Cursors.SizeAll;
                case EditMode.SizeNW:
                    if (Math.Sign(size.Width) != Math.Sign(size.Height))
                    {
                        return Cursors.SizeNESW;
                    }
                    else
                    {
                        return Cursors.SizeNWSE;
                    }
                case EditMode.SizeSE:
                    if (Math.Sign(size.Width) != Math.Sign(size.Height))
                    {
                        return Cursors.SizeNESW;
                    }
                    else
                    {
                        return Cursors.SizeNWSE;
                    }
                case EditMode.SizeNE:
                    if (Math.Sign(size.Width) != Math.Sign(size.Height))
                    {
                        return Cursors.SizeNWSE;
                    }
                    else
                    {
                        return Cursors.SizeNESW;
                    }
                case EditMode.SizeSW:
                    if (Math.Sign(size.Width) != Math.Sign(size.Height))
                    {
                        return Cursors.SizeNWSE;
                    }
                    else
                    {
                        return Cursors.SizeNESW;
                    }
                case EditMode.SizeN:
                    return Cursors.SizeNS;
                case EditMode.SizeS:
                    return Cursors.SizeNS;
                case EditMode.SizeW:
                    return Cursors.SizeWE;
                case EditMode.SizeE:
                    return Cursors.SizeWE;
            }
            return _CursorsDefault;
        }

        public RubberTrackerState State
        {
            get { return m_State; }
        }
        /// <summary>
        /// Enabling subscribes the three mouse handlers and disabling unsubscribes them; removing a
        /// new delegate for the same method and target detaches the one that was added. Nothing
        /// happens without a first control or when the value is unchanged.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                if (m_Enabled != value && _Control1 != null)
                {
                    m_Enabled = value;
                    if (m_Enabled)
                    {
                        _Control1.MouseUp += new MouseEventHandler(Control_MouseUp);
                        _Control1.MouseMove += new MouseEventHandler(Control_MouseMove);
                        _Control1.MouseDown += new MouseEventHandler(Control_MouseDown);
                    }
                    else
                    {
                        _Control1.MouseUp -= new MouseEventHandler(Control_MouseUp);
                        _Control1.MouseMove -= new MouseEventHandler(Control_MouseMove);
                        _Control1.MouseDown -= new MouseEventHandler(Control_MouseDown);
                        // Disabling also ends any running gesture through the cancel path, so its
                        // drawing is erased and Cancelled fires.
                        this.Cancel();
                    }
                }
            }
        }
        public Control TrackingObject
        {
            get
            {
                return this._Control1;
            }
        }
        public Rectangle Rectangle
        {
            get { return m_Rectangle; }
        }
        /// <summary>
        /// The style may change only while no action runs, since the XOR erase must use the same
        /// style that drew the shape.
        /// </summary>
        public RubberTrackerStyle Style
        {
            get
            {
                return m_Style;
            }
            set
            {
                if (m_Style != value)
                {
                    if (m_State == RubberTrackerState.NoAction)
                    {
                        m_Style = value;
                    }
                    else
                    {
                        throw new InvalidOperationException();
                    }
                }
            }
        }

        public void Cancel()
        {
            if (m_State != RubberTrackerState.NoAction)
            {
                this.ActionCancelled();
            }
        }
        public void Accept()
        {
            if (m_State != RubberTrackerState.NoAction)
            {
                this.ActionSucceed();
            }
        }
        /// <summary>
        /// A running action is cancelled first, so its drawing is erased before Create starts. The
        /// start point is fixed later, by the next left press.
        /// </summary>
        public void Create()
        {
            if (m_Enabled)
            {
                if (m_State != RubberTrackerState.NoAction)
                {
                    ActionCancelled();
                }
                ChangeState(RubberTrackerState.Create);
                _Control1.Cursor = GetCursor();
            }
        }
        /// <summary>
        /// Any running action is cancelled, the given rectangle is XOR-drawn once, and the state
        /// becomes Edit. The handle is chosen by the pointer's next move with no button held.
        /// </summary>
        public void Edit(Rectangle rectangle)
        {
            if (m_Enabled)
            {
                if (m_State != RubberTrackerState.NoAction)
                {
                    ActionCancelled();
                }
                m_Rectangle = rectangle;
                m_StartPoint = rectangle.Location;
                m_EndPoint.X = rectangle.Right;
                m_EndPoint.Y = rectangle.Bottom;
                RubberDraw(rectangle);
                ChangeState(RubberTrackerState.Edit);
            }
        }
        /// <summary>
        /// Flips negative extents so the same area has a positive size: (10,10,-4,6) becomes
        /// (6,10,4,6).
        /// </summary>
        public static Rectangle NormalizeRectangle(Rectangle rectangle)
        {
            if ((rectangle.Width < 0))
            {
                rectangle.X = rectangle.X + rectangle.Width;
                rectangle.Width = -rectangle.Width;
            }
            if ((rectangle.Height < 0))
            {
                rectangle.Y = rectangle.Y + rectangle.Height;
                rectangle.Height = -rectangle.Height;
            }
            return rectangle;
        }
        /// <summary>
        /// Rectangle.Contains excludes the right and bottom edges. Growing one pixel in the
        /// direction of each sign, with at least one pixel for zero sides, makes the test include
        /// the border and makes zero-size shapes hittable.
        /// </summary>
        private static bool ContainsWT(Rectangle rectangle, Point point)
        {
            rectangle.Inflate(Math.Sign(rectangle.Width), Math.Sign(rectangle.Height));
            if (rectangle.Width == 0)
            {
                rectangle.Width = 1;
            }
            if (rectangle.Height == 0)
            {
                rectangle.Height = 1;
            }
            return Contains(rectangle, point);
        }
        private static bool Contains(Rectangle rectangle, Point point)
        {
            return NormalizeRectangle(rectangle).Contains(point);
        }
        private static bool Contains(Rectangle rectangle, Rectangle rectangleIn)
        {
            return NormalizeRectangle(rectangle).Contains(NormalizeRectangle(rectangleIn));
        }
        /// <summary>
        /// Computes |Altura·sin(Angulo2−Angulo)|, where each angle is the Asin of a vector's Y over
        /// its length, measured from the top-left point.
        /// </summary>
        private static double Distance(Rectangle rectangle, Point point)
        {
            PointF Px;
            PointF P1;
            PointF P2;
            double Angulo;
            double Altura;
            PointF Vector1;
            PointF Vector2;
            double Modulo2;
            double Angulo2;
            double DifereciaAngular;
            double Distancia;
            Px = new PointF(point.X, point.Y);
            P1 = new PointF(rectangle.X, rectangle.Y);
            P2 = new PointF(rectangle.Right, rectangle.Bottom);
            Vector1 = new PointF(Px.X - P1.X, Px.Y - P1.Y);
            Vector2 = new PointF(P2.X - P1.X, P2.Y - P1.Y);
            // For a line from (0,0) to (10,10) and the point (10,0), Angulo is π/4, Altura is 10
            // and Angulo2 is 0, so the result is 10·sin(π/4) ≈ 7.07.
            Modulo2 = Math.Sqrt(Math.Pow(Vector2.Y, 2) + Math.Pow(Vector2.X, 2));
            Angulo = Math.Asin(Vector2.Y / Modulo2);
            Altura = Math.Sqrt(Math.Pow(Vector1.Y, 2) + Math.Pow(Vector1.X, 2));
            Angulo2 = Math.Asin(Vector1.Y / Altura);
            DifereciaAngular = Angulo2 - Angulo;
            Distancia = Math.Sin(DifereciaAngular) * Altura;
            return Math.Abs(Distancia);
        }

        #endregion
    }
}
