/*
 * A Windows Forms user control that shows a map bitmap in a PictureBox, scaled by a zoom
 * percentage, and converts pixel positions on that picture to map coordinates through MapBounds.
 * Setting MapPicture or Zoom goes through MapChanged, which rebuilds the scaled _Picture and hands
 * it to the PictureBox. Mouse moves and left clicks raise cross-moved and select-point events in
 * map coordinates. In a create mode, a left button press hands the gesture to a RubberTracker, and
 * its success callback converts the traced rectangle to map units and raises the matching creation
 * event. The tracker is only built in the Load handler, so SetZoom and the MouseDown handler need
 * Load to have run first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System;
#pragma warning disable 1591
namespace GALMEZA.Symos97.GUI
{
	public class uscMap : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox picMap;

		/// <summary>
		/// Loads seven custom cursors from embedded resources, then builds a placeholder map so
		/// that the conversion methods have a bitmap and bounds before any real map is assigned.
		/// </summary>
		public uscMap()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			// One stream variable is reused for every cursor resource in turn.
			System.IO.Stream stream = null;
			try
			{
				stream = this.GetType().Assembly.GetManifestResourceStream("GALMEZA.Symos97.GUI.Images.CROSSDEFAULT.CUR");
				_CrossDefault = new Cursor(stream);
				stream = this.GetType().Assembly.GetManifestResourceStream("GALMEZA.Symos97.GUI.Images.CROSSWAIT.CUR");
				_CrossWaitCursor = new Cursor(stream);
				stream = this.GetType().Assembly.GetManifestResourceStream("GALMEZA.Symos97.GUI.Images.CROSSCREATEPOINT.CUR");
				_CursorsCreatePoint = new Cursor(stream);
				stream = this.GetType().Assembly.GetManifestResourceStream("GALMEZA.Symos97.GUI.Images.CROSSCREATELINE.CUR");
				_CursorsCreateLine = new Cursor(stream);
				stream = this.GetType().Assembly.GetManifestResourceStream("GALMEZA.Symos97.GUI.Images.CROSSCREATELINECONTINUAL.CUR");
				_CursorsCreateLineContinual = new Cursor(stream);
				stream = this.GetType().Assembly.GetManifestResourceStream("GALMEZA.Symos97.GUI.Images.CROSSCREATERECTANGLE.CUR");
				_CursorsCreateRectangle = new Cursor(stream);
				stream = this.GetType().Assembly.GetManifestResourceStream("GALMEZA.Symos97.GUI.Images.CROSSCREATEBOX.CUR");
				_CursorsCreateBox = new Cursor(stream);
			}
			catch
			{
				// If any load throws, all seven fields are reset to standard cursors, including
				// the ones that were already loaded.
				_CrossDefault = Cursors.Cross;
				_CrossWaitCursor = Cursors.WaitCursor;
				_CursorsCreatePoint = Cursors.Cross;
				_CursorsCreateLine = Cursors.Cross;
				_CursorsCreateLineContinual = Cursors.Cross;
				_CursorsCreateRectangle = Cursors.Cross;
				_CursorsCreateBox = Cursors.Cross;
			}
			finally
			{
				if (stream != null) stream.Close();
			}
			
			

			picMap.Cursor =_CrossDefault;
			// At this point picMap still has its designer size of 250x209, so the placeholder map
			// gets that size.
			CreateFictiveImage();
		}

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants
		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.picMap = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picMap)).BeginInit();
			this.SuspendLayout();
			// 
			// picMap
			// 
			this.picMap.BackColor = System.Drawing.Color.Silver;
			this.picMap.Cursor = System.Windows.Forms.Cursors.Cross;
			this.picMap.Location = new System.Drawing.Point(0, 0);
			this.picMap.Margin = new System.Windows.Forms.Padding(0);
			this.picMap.Name = "picMap";
			this.picMap.Size = new System.Drawing.Size(250, 209);
			this.picMap.TabIndex = 0;
			this.picMap.TabStop = false;
			this.picMap.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picMap_MouseClick);
			this.picMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMap_MouseDown);
			this.picMap.MouseEnter += new System.EventHandler(this.picMap_MouseEnter);
			this.picMap.MouseLeave += new System.EventHandler(this.picMap_MouseLeave);
			this.picMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMap_MouseMove);
			// 
			// uscMap
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.Controls.Add(this.picMap);
			this.Name = "uscMap";
			this.Size = new System.Drawing.Size(328, 291);
			this.Load += new System.EventHandler(this.uscMap_Load);
			this.Enter += new System.EventHandler(this.uscMap_Enter);
			this.MouseEnter += new System.EventHandler(this.uscMap_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.uscMap_MouseLeave);
			((System.ComponentModel.ISupportInitialize)(this.picMap)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Variables et CallBack

		/// <summary>
		/// Zoom as a percentage: 100 shows the map at its own pixel size, and ZoomCoefficient
		/// divides this by 100.
		/// </summary>
		private int												_Zoom = 100;
		private bool											_ZoomByWheel = true;
		/// <summary>
		/// The cursor defaults here are replaced in the constructor, either by the embedded cursors
		/// or by the fallback values.
		/// </summary>
		private System.Windows.Forms.Cursor						_CrossDefault = Cursors.Cross;
		private System.Windows.Forms.Cursor						_CrossWaitCursor = Cursors.WaitCursor;
		private System.Windows.Forms.Cursor						_CursorsCreatePoint = Cursors.Default;
		private System.Windows.Forms.Cursor						_CursorsCreateLine = Cursors.Default;
		private System.Windows.Forms.Cursor						_CursorsCreateLineContinual = Cursors.Default;
		private System.Windows.Forms.Cursor						_CursorsCreateRectangle = Cursors.Default;
		private System.Windows.Forms.Cursor						_CursorsCreateBox = Cursors.Default;
		/// <summary>
		/// Backing fields for the custom event accessors below; each raising site null-checks its
		/// field before calling it.
		/// </summary>
		private ZoomChangedCallBack								_ZoomChangedCallBack;
		private MapCrossMovedCallBack							_MapCrossMovedCallBack;
		private MapSelectPointCallBack							_MapSelectPointCallBack;
		private MapCreatePointCallBack							_MapCreatePointCallBack;
		private MapCreateLineCallBack							_MapCreateLineCallBack;
		private MapCreateContinualLineCallBack					_MapCreateContinualLineCallBack;
		private MapCreateRectangleCallBack						_MapCreateRectangleCallBack;
		/// <summary>
		/// Unscaled source bitmap. _Picture is the zoomed copy that is actually displayed.
		/// </summary>
		private Bitmap											_MapPicture;
		/// <summary>
		/// Map-space rectangle covered by the whole of _MapPicture; it gives the map units per
		/// source pixel used by every conversion.
		/// </summary>
		private System.Drawing.RectangleF						_MapBounds;
		/// <summary>
		/// Owned by this control and disposed by MapChanged whenever a new scaled copy replaces it.
		/// </summary>
		private System.Drawing.Bitmap							_Picture;
		/// <summary>
		/// Last left-click position, in map coordinates.
		/// </summary>
		private System.Drawing.PointF							_MapSelectPoint = new PointF(0,0);
		/// <summary>
		/// Null until the Load handler creates it.
		/// </summary>
		private RubberTracker									_RubberTracker;
		private InputModeEnum									_InputMode = InputModeEnum.None;

		[Category("Map")]
		public event uscMap.ZoomChangedCallBack OnZoomChanged
		{
			// Delegate.Combine and Delegate.Remove act on the private field directly, so removing
			// the last handler sets the field back to null.
			add{(this._ZoomChangedCallBack)=(uscMap.ZoomChangedCallBack)Delegate.Combine(this._ZoomChangedCallBack,value);}
			remove{(this._ZoomChangedCallBack)=(uscMap.ZoomChangedCallBack)Delegate.Remove(this._ZoomChangedCallBack,value);}
		}
		[Category("Map")]
		public event uscMap.MapCrossMovedCallBack OnMapCrossMoved
		{
			add {(this._MapCrossMovedCallBack)=(uscMap.MapCrossMovedCallBack)Delegate.Combine(this._MapCrossMovedCallBack,value);}
			remove {(this._MapCrossMovedCallBack)=(uscMap.MapCrossMovedCallBack)Delegate.Remove(this._MapCrossMovedCallBack,value);}
		}
		[Category("Map")]
		public event uscMap.MapSelectPointCallBack OnMapSelectPoint
		{
			add {(this._MapSelectPointCallBack)=(uscMap.MapSelectPointCallBack)Delegate.Combine(this._MapSelectPointCallBack,value);}
			remove {(this._MapSelectPointCallBack)=(uscMap.MapSelectPointCallBack)Delegate.Remove(this._MapSelectPointCallBack,value);}
		}
		[Category("Input from map")]
		public event MapCreatePointCallBack OnMapCreatePoint
		{
			add {(this._MapCreatePointCallBack)=(MapCreatePointCallBack)Delegate.Combine(this._MapCreatePointCallBack,value);}
			remove {(this._MapCreatePointCallBack)=(MapCreatePointCallBack)Delegate.Remove(this._MapCreatePointCallBack,value);}
		}
		[Category("Input from map")]
		public event MapCreateLineCallBack OnMapCreateLine
		{
			add {(this._MapCreateLineCallBack)=(MapCreateLineCallBack)Delegate.Combine(this._MapCreateLineCallBack,value);}
			remove {(this._MapCreateLineCallBack)=(MapCreateLineCallBack)Delegate.Remove(this._MapCreateLineCallBack,value);}
		}
		[Category("Input from map")]
		public event MapCreateContinualLineCallBack OnMapCreateContinualLine
		{
			add {(this._MapCreateContinualLineCallBack)=(MapCreateContinualLineCallBack)Delegate.Combine(this._MapCreateContinualLineCallBack,value);}
			remove {(this._MapCreateContinualLineCallBack)=(MapCreateContinualLineCallBack)Delegate.Remove(this._MapCreateContinualLineCallBack,value);}
		}

		[Category("Input from map")]
		public event uscMap.MapCreateRectangleCallBack OnMapCreateRectangle
		{
			add {(this._MapCreateRectangleCallBack)=(uscMap.MapCreateRectangleCallBack)Delegate.Combine(this._MapCreateRectangleCallBack,value);}
			remove {(this._MapCreateRectangleCallBack)=(uscMap.MapCreateRectangleCallBack)Delegate.Remove(this._MapCreateRectangleCallBack,value);}
		}


		[Category("Map")]
		public Bitmap MapPicture 
		{
			get
			{
				return _MapPicture;
			}
			set 
			{
				// Bounds are not touched here, so callers set MapBounds separately. A null value
				// makes MapChanged build a white placeholder and reset the bounds to its pixel
				// size.
				_MapPicture = value;
				MapChanged(_Zoom);
			}
		}
		[Browsable(false)]
		public System.Drawing.RectangleF MapBounds 
		{
			get
			{
				return _MapBounds;
			}
			set 
			{
				// Stores the bounds only; nothing is redrawn, and only later conversions are
				// affected.
				_MapBounds = value;
			}
		}
		[Category("Map")]
		public bool ZoomByWheel 
		{
			get
			{
				return _ZoomByWheel;
			}
			set 
			{
				if (_ZoomByWheel != value)
				{
					_ZoomByWheel = value;
					// Turning the option off detaches the wheel handler at once. Turning it on
					// attaches nothing until the next MouseEnter.
					if (!_ZoomByWheel && this.TopLevelControl != null)
					{
						(this.TopLevelControl).MouseWheel -= new MouseEventHandler(uscMap_MouseWheel);
					}			
				}
			}
		}
		[Browsable(false)]
		public System.Drawing.Bitmap Picture 
		{
			get
			{
				// The returned bitmap is disposed on the next MapChanged, so callers should not
				// keep it across a zoom change or a Clear.
				return _Picture;
			}
		}
		[Browsable(false)]
		public System.Drawing.PointF MapSelectPoint
		{
			get
			{
				return _MapSelectPoint;
			}
			set
			{
				// Stores the point without raising OnMapSelectPoint.
				_MapSelectPoint = value;
			}
		}

		#endregion
		#region Gestion des propriétés
		[Category("Map")]
		public int Zoom
		{
			get
			{
				return _Zoom;
			}
			set
			{
				// Only values from 1 to 999 that differ from the current zoom are taken; anything
				// else is silently ignored and raises no event.
				if (value > 0 && value < 1000 && value != _Zoom)
				{
					_Zoom = value;
					MapChanged(_Zoom);
					// The event fires after the picture has been rebuilt, so handlers already see
					// the new Picture.
					if (_ZoomChangedCallBack != null) _ZoomChangedCallBack(this, this.Zoom);
				}
				
			}
		}
		#endregion
		#region Methodes publiques
		[Category("Map")]
		public InputModeEnum InputMode 
		{
			get 
			{
				return _InputMode;
			}
			set 
			{
				// Only the picMap cursor changes here. A gesture already in the tracker is left
				// alone until the next left button press cancels it.
				_InputMode = value;
				switch (_InputMode) 
				{
					case InputModeEnum.None :
						picMap.Cursor = _CrossDefault;
						break;
					case InputModeEnum.CreatePoint :
						picMap.Cursor = _CursorsCreatePoint;
						break;
					case InputModeEnum.CreateLine:
						picMap.Cursor = _CursorsCreateLine;
						break;
					case InputModeEnum.CreateContinualLine :
						picMap.Cursor = _CursorsCreateLineContinual;
						break;
					case InputModeEnum.CreateRectangle:
						picMap.Cursor = _CursorsCreateRectangle;
						break;
				}
			}
		}
		/// <summary>
		/// Divides the zoomed pixel by ZoomCoefficient to get a source pixel, scales it by map
		/// units per source pixel, then adds the bounds origin. For example, bounds X=1000 and
		/// Width=500 on a 250-pixel-wide map gives RatioX=2; at zoom 200, pixel X=100 becomes 1000
		/// + 100/2*2 = 1100.
		/// </summary>
		public System.Drawing.PointF PointToMap(Point point)
		{
			double RatioX = _MapBounds.Width / _MapPicture.Width;
			double RatioY = _MapBounds.Height / _MapPicture.Height; 
			double resultX = _MapBounds.X + point.X / ZoomCoefficient  * RatioX;
			double resultY = _MapBounds.Y + point.Y / ZoomCoefficient * RatioY;
			return new PointF(System.Convert.ToSingle(resultX), System.Convert.ToSingle(resultY));
		}
		/// <summary>
		/// The corner goes through PointToMap, so it gets the bounds offset; width and height are
		/// only scaled, because sizes have no origin.
		/// </summary>
		public System.Drawing.RectangleF RectangleToMap(Rectangle rectangle)
		{
			double RatioX = _MapBounds.Width / _MapPicture.Width;
			double RatioY = _MapBounds.Height / _MapPicture.Height; 
			return new RectangleF(
				PointToMap(rectangle.Location),
				new SizeF(
					System.Convert.ToSingle((rectangle.Width / ZoomCoefficient) * RatioX),
					System.Convert.ToSingle((rectangle.Height / ZoomCoefficient) * RatioY)));
	
		}
		/// <summary>
		/// The inverse of PointToMap: with the same numbers, map X=1100 gives ((1100-1000)/2)*2 =
		/// 100. Convert.ToInt32 rounds halves to the nearest even integer.
		/// </summary>
		public Point MapToPoint(PointF point)
		{
			double RatioX = _MapBounds.Width / _MapPicture.Width;
			double RatioY = _MapBounds.Height / _MapPicture.Height; 
			double resultX = ((point.X- _MapBounds.X) / RatioX) *  ZoomCoefficient;
			double resultY  =((point.Y- _MapBounds.Y) / RatioY) * ZoomCoefficient;
			return new Point(System.Convert.ToInt32(resultX), System.Convert.ToInt32(resultY));
		}
		public enum DirectionEnum 
		{
			Up,
			Down,
			Left,
			Right
		}
		/// <summary>
		/// Up and Left step by -1 and Down and Right by +1; large picks LargeChange over
		/// SmallChange.
		/// </summary>
		public void ScrollMap(DirectionEnum direction, bool large)
		{
			switch (direction) 
			{
				case DirectionEnum.Up :
					ScrollMap(this.VerticalScroll, -1, large);
					break;
				case DirectionEnum.Down :
					ScrollMap(this.VerticalScroll, 1, large);
					break;
				case DirectionEnum.Left :
					ScrollMap(this.HorizontalScroll, -1, large);
					break;
				case DirectionEnum.Right :
					ScrollMap(this.HorizontalScroll, 1, large);
					break;
			}
		}
		/// <summary>
		/// The circle is drawn straight onto the displayed _Picture, so it disappears on the next
		/// zoom change, MapPicture assignment or Clear. The square is radius pixels wide and
		/// shifted by radius/2 in integer division: radius 10 at pixel (50,40) gives a box at
		/// (45,35) of size 10x10.
		/// </summary>
		public void MapDrawCircle(Pen pen,PointF point,int radius)
		{
			Point p = MapToPoint(point);
			p.Offset(-radius/2,-radius/2);
			Graphics graph = Graphics.FromImage(_Picture);
			Rectangle rectangle = new Rectangle(p,new System.Drawing.Size(radius, radius));
			graph.DrawEllipse(pen, rectangle);
			graph.Dispose();
			picMap.Refresh();
		}
		public  override void Refresh() 
		{
			base.Refresh();
		}
		/// <summary>
		/// Rebuilds the displayed picture from the unscaled source, which removes anything drawn
		/// with MapDrawCircle.
		/// </summary>
		public void Clear() 
		{
			MapChanged(_Zoom);
		}

		#endregion
		#region Gestion des CallBack du RubberTracker

		
		private void RubberTracker_OnActionProgressStepEvent(object sender, Rectangle rectangle, RubberTracker.RubberTrackerState state) 
		{
		}
		
		private void RubberTracker_OnActionCancelledEvent(object sender, Rectangle rectangle, RubberTracker.RubberTrackerState state) 
		{
		}
		
		private void RubberTracker_OnActionProgressedEvent(object sender, Rectangle rectangle, RubberTracker.RubberTrackerState state) 
		{
		}
		
		/// <summary>
		/// The tracked rectangle is in picMap pixels and is converted to map units first.
		/// CreatePoint passes only its corner, and mode None raises nothing.
		/// </summary>
		private void RubberTracker_OnActionSucceedEvent(object sender, Rectangle rectangle, RubberTracker.RubberTrackerState state) 
		{
			RectangleF newRectangle = RectangleToMap(rectangle);
			switch (_InputMode) 
			{
				case InputModeEnum.CreatePoint :
					if (_MapCreatePointCallBack != null) _MapCreatePointCallBack(this,  newRectangle.Location);
					break;
				case InputModeEnum.CreateLine:
					if (_MapCreateLineCallBack != null) _MapCreateLineCallBack(this,  newRectangle);
					break;
				case InputModeEnum.CreateContinualLine :
					if (_MapCreateContinualLineCallBack != null) _MapCreateContinualLineCallBack(this,  newRectangle);
					break;
				case InputModeEnum.CreateRectangle:
					if (_MapCreateRectangleCallBack != null) _MapCreateRectangleCallBack(this,  newRectangle);
					break;
			}
		}
		private void RubberTracker_OnActionStartedEvent(object sender, System.Drawing.Point point, RubberTracker.RubberTrackerState state) 
		{
		}
		
		private void RubberTracker_OnStateChangedEvent(object sender, RubberTracker.RubberTrackerState oldState, RubberTracker.RubberTrackerState newState) 
		{
		}
		
		#endregion 
		#region  Methodes privées

		/// <summary>
		/// The new size is truncated to int: a 250x209 map at zoom 150 becomes 375x313.
		/// </summary>
		private void MapChanged(int zoom)
		{
			if (_MapPicture == null) 
			{
				CreateFictiveImage();
			}
			System.Drawing.Size size = new System.Drawing.Size((int)(_MapPicture.Width * ZoomCoefficient), (int)(_MapPicture.Height * ZoomCoefficient));
			#region Gestion des layers d'overview
			// The previous bitmap is disposed only after picMap.Image points at the new one, so
			// the PictureBox never shows a disposed image.
			Bitmap oldPicture = _Picture;
			_Picture = new Bitmap(_MapPicture,size);
			
			
			Graphics graph = Graphics.FromImage(_Picture);
			graph.DrawImage(_Picture, 0, 0);
			graph.Dispose();
			picMap.Size = _Picture.Size;
			picMap.Image = _Picture;
			if (oldPicture != null) oldPicture.Dispose();
			picMap.Refresh();
			#endregion end
		
		}
		private float ZoomCoefficient
		{
			get
			{
				// Floating division, so zoom 250 gives 2.5 and zoom 1 gives 0.01.
				return _Zoom/100f;

			}

		}
		#endregion
		#region Gestion des overview scrollbars
		/// <summary>
		/// For example, Value 40, SmallChange 10 and order -1 ask for 30; MoveMap then clamps the
		/// result.
		/// </summary>
		private void ScrollMap(ScrollProperties scrollProperties, int order, bool isLarge)
		{
			// Niveau d'incrémentation en cours de la barre de scrolling
			int newValue = scrollProperties.Value + order * ((isLarge) ?  scrollProperties.LargeChange : scrollProperties.SmallChange); 
			MoveMap(scrollProperties, newValue);
		}
		/// <summary>
		/// Clamps the value into the Minimum to Maximum range before assigning it, so a step past
		/// either end stops at the end.
		/// </summary>
		private void MoveMap(ScrollProperties scrollProperties, int newValue)
		{
			if (newValue < scrollProperties.Minimum) newValue = scrollProperties.Minimum;
			else if (newValue > scrollProperties.Maximum) newValue = scrollProperties.Maximum;
			scrollProperties.Value = newValue;
			//workaround forcing refresh
			scrollProperties.Value = newValue;
		}
		#endregion
		#region Gestion du zoom dynamique de l'overview
		/// <summary>
		/// Keeps the source pixel under the mouse at the same screen spot while the zoom changes.
		/// For example, with the mouse at picMap X=200 at zoom 100 the source pixel is 200; at zoom
		/// 200 it lands at 400, so the horizontal scroll moves by 400-200=200. Any pending tracker
		/// gesture is cancelled because its pixel coordinates would no longer match the new scale.
		/// </summary>
		private void SetZoom(int zoom, Point point)
		{
			_RubberTracker.Cancel();//On annule ce qui a pu|peut ętre mémorisé par le tracker
			Cursor oldCursor = this.Cursor;
			Cursor = _CrossWaitCursor;
			int hScroll = this.HorizontalScroll.Value;
			int vScroll = this.VerticalScroll.Value;
			//On récupčre le point|survolé par la souris
			Point screenPoint = this.TopLevelControl.PointToScreen(point);
			Point mousePoint = picMap.PointToClient(screenPoint);
			Point centerPoint = new Point(Convert.ToInt32(mousePoint.X / ZoomCoefficient), 
				Convert.ToInt32(mousePoint.Y / ZoomCoefficient));
			//On effectue le changement de zoom
			this.Zoom = zoom;
			//On recalcule le point central survolé par la souris
			Point newCentralPoint = new Point(Convert.ToInt32(centerPoint.X * ZoomCoefficient), 
				Convert.ToInt32(centerPoint.Y * ZoomCoefficient));
			//Calcule du déplacement
			MoveMap(this.HorizontalScroll, hScroll - mousePoint.X + newCentralPoint.X);
			// If the Zoom setter rejected the value, the coefficient is unchanged, newCentralPoint
			// roughly equals mousePoint, and the scroll hardly moves.
			MoveMap(this.VerticalScroll, vScroll - mousePoint.Y + newCentralPoint.Y);
			this.Cursor = oldCursor;
		}
		#endregion 
		#region Gestion des events MouseWheel

		/// <summary>
		/// Attached to the top-level form rather than to this control, so it gets the wheel even
		/// though the control passes focus on.
		/// </summary>
		private void uscMap_MouseWheel(object sender, MouseEventArgs e)
		{
			//Le user control n'a pas le focus et pourtant il répond au sollicitation de la souris
			//parceque dans le form concerné on le demande.

			int newZoom = (Zoom - e.Delta / 15);
			SetZoom(newZoom, e.Location);
		}
		#endregion 
		#region Layers de superposition tracker
		/// <summary>
		/// A white bitmap the size of picMap, with bounds equal to its pixel size, so map
		/// coordinates equal source pixels (ratio 1).
		/// </summary>
		private void CreateFictiveImage()
		{
			_MapPicture = new Bitmap(picMap.Width, picMap.Height);
			Graphics graph = Graphics.FromImage(_MapPicture);
			graph.FillRectangle(new SolidBrush(Color.White), 0, 0, _MapPicture.Width, _MapPicture.Height);
			graph.Dispose();
			_MapBounds = new RectangleF(0, 0, _MapPicture.Width, _MapPicture.Height);			
		}

		#endregion

		#region Event
		/// <summary>
		/// Creates the tracker only now, wires its callbacks and hands it the same cursors that
		/// InputMode uses.
		/// </summary>
		private void uscMap_Load(object sender, System.EventArgs e)
		{
			picMap.Size = this.Size;
			MapChanged(_Zoom);
			_RubberTracker = new RubberTracker(picMap, this);
			_RubberTracker.Style = RubberTracker.RubberTrackerStyle.Point;
			_RubberTracker.CursorsCreatePoint = _CursorsCreatePoint;
			_RubberTracker.CursorsCreateLine = _CursorsCreateLine;
			_RubberTracker.CursorsCreateLineContinual = _CursorsCreateLineContinual;
			_RubberTracker.CursorsCreateRectangle = _CursorsCreateRectangle;
			_RubberTracker.CursorsCreateBox = _CursorsCreateBox;
			_RubberTracker.OnStateChangedEvent += new RubberTracker.StateChangedCallBack(this.RubberTracker_OnStateChangedEvent);
			_RubberTracker.OnActionStartedEvent += new RubberTracker.ActionStartedCallBack(this.RubberTracker_OnActionStartedEvent);
			_RubberTracker.OnActionSucceedEvent += new RubberTracker.ActionSucceedCallBack(this.RubberTracker_OnActionSucceedEvent);
			_RubberTracker.OnActionProgressedEvent += new RubberTracker.ActionProgressedCallBack(this.RubberTracker_OnActionProgressedEvent);
			_RubberTracker.OnActionCancelledEvent += new RubberTracker.ActionCancelledCallBack(this.RubberTracker_OnActionCancelledEvent);
			_RubberTracker.OnActionProgressStepEvent += new RubberTracker.ActionProgressStepCallBack(this.RubberTracker_OnActionProgressStepEvent);
		}

		private void picMap_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			// Raised on every move with map coordinates, not picMap pixels.
			if (_MapCrossMovedCallBack != null) _MapCrossMovedCallBack(this, PointToMap(e.Location));
		}

		private void picMap_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Only the left button updates the select point, but every button is forwarded to
				// OnMouseClick so that the host's MouseClick handlers see clicks on the picture.
				_MapSelectPoint =PointToMap(e.Location);
				if (_MapSelectPointCallBack != null) _MapSelectPointCallBack(this,_MapSelectPoint);
			}
			OnMouseClick(e);  
		}

		private void picMap_MouseEnter(object sender, EventArgs e)
		{
			// Forwarding raises this control's MouseEnter event, which runs uscMap_MouseEnter and
			// so attaches the wheel handler when the pointer is over the picture.
			OnMouseEnter(e);
		}

		private void picMap_MouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}

		/// <summary>
		/// Attaches the wheel handler to the form only while the pointer is over the control;
		/// uscMap_MouseLeave removes it.
		/// </summary>
		private void uscMap_MouseEnter(object sender, System.EventArgs e)
		{
			if (_ZoomByWheel && this.TopLevelControl != null)
			{
				(this.TopLevelControl).MouseWheel += new MouseEventHandler(uscMap_MouseWheel);
			}
		}

		private void uscMap_MouseLeave(object sender, System.EventArgs e)
		{
			if (_ZoomByWheel && this.TopLevelControl != null)
			{
				(this.TopLevelControl).MouseWheel -= new MouseEventHandler(uscMap_MouseWheel);
			}
		
		}

		private void picMap_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A left press in any create mode cancels a pending gesture, sets the matching tracker
			// style and starts a new one. Left presses are never forwarded to OnMouseDown, even in
			// mode None; other buttons are.
			if (e.Button == MouseButtons.Left) 
			{
				switch (_InputMode) 
				{
					case InputModeEnum.None :
					return;
					case InputModeEnum.CreatePoint :
						_RubberTracker.Cancel();
					_RubberTracker.Style = RubberTracker.RubberTrackerStyle.Point;
					_RubberTracker.Create();
					return;
					case InputModeEnum.CreateLine :
						_RubberTracker.Cancel();
					_RubberTracker.Style = RubberTracker.RubberTrackerStyle.Line;
					_RubberTracker.Create();
					return;
					case InputModeEnum.CreateContinualLine :
						_RubberTracker.Cancel();
					_RubberTracker.Style = RubberTracker.RubberTrackerStyle.LineContinual;
					_RubberTracker.Create();
					return;
					case InputModeEnum.CreateRectangle :
						_RubberTracker.Cancel();
					_RubberTracker.Style = RubberTracker.RubberTrackerStyle.Rectangle;
					_RubberTracker.Create();
					return;
					default :
					return;
				}
			}
			this.OnMouseDown(e);
		}

		

		private void uscMap_Enter(object sender, System.EventArgs e)
		{
			// Passing false asks for the previous control in tab order, so this control gives
			// focus away as soon as it receives it.
			Control next = this.TopLevelControl.GetNextControl(this, false);
			if (next != null) next.Focus();
		}
		#endregion ends

		#region Delegates 
		/// <summary>
		/// Each create mode matches one tracker style in picMap_MouseDown and one creation event in
		/// the tracker's success handler.
		/// </summary>
		public enum InputModeEnum 
		{
			None,
			CreatePoint,
			CreateLine,
			CreateContinualLine,
			CreateRectangle
		}
		
		public delegate void MapSelectPointCallBack(object sender, System.Drawing.PointF point);
		public delegate void ZoomChangedCallBack(object sender, int zoom);
		public delegate void MapCrossMovedCallBack(object sender, System.Drawing.PointF point);
		/// <summary>
		/// Line, continual line and rectangle callbacks all get the traced rectangle already
		/// converted by RectangleToMap.
		/// </summary>
		public delegate void MapCreateContinualLineCallBack(object sender, System.Drawing.RectangleF rectangle);
		public delegate void MapCreateLineCallBack(object sender, System.Drawing.RectangleF rectangle);
		public delegate void MapCreatePointCallBack(object sender, System.Drawing.PointF point);
		public delegate void MapCreateRectangleCallBack(object sender, System.Drawing.RectangleF rectangle);		
		#endregion delegates
	}
}
