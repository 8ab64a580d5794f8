/*
 * Links a raster map image on disk to the real-world rectangle it covers, and converts points
 * between image pixels and real coordinates. FileName and Bounds are the persisted state. GetImage
 * loads the file lazily into a cache that the FileName setter discards. Both conversion methods go
 * through GetImage, so they return the origin when the image cannot be loaded or any dimension is
 * zero. Save and Load store the file name and bounds as attributes of one child element.
 * CreateBlindMap stands apart from the instance state: it renders a background-filled image with
 * an optional grid for given bounds and writes it to a file.
 */
using System;
using System.Drawing;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;



namespace GALMEZA.Symos97.Base
{
    public class SituationMap : MutableObjects,IXmlPersistency
    {
        public const string FileExt = "jpg";
        public const string FileFilter = "Všechny obrázky (jpg;*.gif;*.png;*.bmp)|*.jpg;*.gif;*.png;*.bmp";
        private const string nodeKeyGeneral = "situationMap";
        private const string attrKeyFileName = "fileName";
        private const string attrKeyBounds = "bounds";

        private string _FileName = String.Empty;
        private RectangleF _Bounds;

        /// <summary>
        /// Filled on the first successful GetImage call; cleared by the FileName setter and by
        /// Load.
        /// </summary>
        private Image _ImageCache = null;

        public SituationMap()
            : base()
        {
        }

        /// <summary>
        /// Odkaz na soubor se skutečnou mapou
        /// </summary>
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                SetValue(ref _FileName, value);

                //při změně mapy je nutné invalidovat image
                if (_ImageCache != null)
                {
                    _ImageCache.Dispose();
                    _ImageCache = null;
                }
            }
        }

        /// <summary>
        /// Rozsah skutečné mapy
        /// </summary>
        public RectangleF Bounds
        {
            get
            {
                return _Bounds;
            }
            set
            {
                SetValue(ref _Bounds, value);
            }
        }

        /// <summary>
        /// Vrací kvadrant, v kterém se nachází rozsah mapy
        /// </summary>
        public MyGeo.Quadrant GetQuadrant()
        {
            return MyGeo.GetQuadrant(_Bounds);
        }


        public Image GetImage()
        {
            // The file is loaded only when nothing is cached and the file exists. A missing file
            // or a failed load leaves the cache null, so every later call tries again. Callers
            // share the cached instance.
            if (_ImageCache == null && System.IO.File.Exists(_FileName))
            {
                try
                {
                    _ImageCache = Image.FromFile(_FileName);
                }
                catch
                {
                    _ImageCache = null;
                }
            }

            return _ImageCache;
        }

        /// <summary>
        /// Vraci skutecne souradnice v mape
        /// </summary>
        public PointF GetRealPointBySituationMap(Point point)
        {
            Image img = this.GetImage();

            // The origin is returned when any scale factor would be undefined, so a genuine real
            // point at (0,0) cannot be told apart from a failure.
            if (img == null || _Bounds.Width == 0f || _Bounds.Height == 0f || img.Width == 0 || img.Height == 0)
            {
                return new PointF(0, 0);
            }
            else
            {
                // Real units per pixel. Example: Bounds.Left 1000, Width 500, image 250 px wide
                // gives stepX 2, so pixel X 10 maps to 1000 + 2 * 10 = 1020.
                double stepX = this._Bounds.Width / img.Width;
                double stepY = this._Bounds.Height / img.Height;

                double x = (double)_Bounds.Left + stepX * point.X;
                double y = (double)_Bounds.Top + stepY * point.Y;

                return new PointF(Convert.ToSingle(x), Convert.ToSingle(y));
            }
        }

        //vraci pozici (pixely) v mape
        public Point GetPointByRealMap(PointF point)
        {
            Image img = this.GetImage();

            if (img == null || _Bounds.Width == 0f || _Bounds.Height == 0f || img.Width == 0 || img.Height == 0)
            {
                return new Point(0, 0);
            }
            else
            {
                double stepX = this._Bounds.Width / img.Width;
                double stepY = this._Bounds.Height / img.Height;
                // This inverts GetRealPointBySituationMap. Example: 1020 with Left 1000 and stepX
                // 2 gives pixel 10. Convert.ToInt32 rounds to the nearest integer, and halves go
                // to the even integer.
                double x = (point.X - _Bounds.Left) / stepX;
                double y = (point.Y - _Bounds.Top) / stepY;
                return new Point(Convert.ToInt32(x), Convert.ToInt32(y));
            }
        }

        #region IXmlPersistency Members
        
        /// <summary>
        /// Every call appends a new element under node, then clears the change flag.
        /// </summary>
        public void Save(System.Xml.XmlNode node)
        {
            XmlNode nodeG = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeKeyGeneral, String.Empty);
            MyXml.SetAttribute(nodeG, attrKeyFileName, _FileName);
            XmlPersistency.SetAttribute(nodeG, attrKeyBounds, _Bounds);

            node.AppendChild(nodeG);

            SetChange(false);
        }

        public void Load(System.Xml.XmlNode node)
        {
            // The cached image is dropped before reading, so the next GetImage uses the loaded
            // file name.
            _ImageCache = null;

            XmlNode nodeG = node.SelectSingleNode(nodeKeyGeneral);
            if (nodeG != null)
            {
                // The current values are passed as the fallback when the attributes are read. A
                // missing element leaves both fields as they are, but the change flag is still
                // cleared.
                _FileName = MyXml.GetAttribute(nodeG, attrKeyFileName, _FileName);
                _Bounds = XmlPersistency.GetAttribute(nodeG, attrKeyBounds, _Bounds);
            }

            SetChange(false);
        }
        #endregion

        public static void CreateBlindMap(string fileName, System.Drawing.Imaging.ImageFormat imageFormat, RectangleF bounds, int width, double gridStep, Color gridColor, Color backgroundColor)
        {
            if (bounds.Width == 0)
            {
                throw new Exception("Chybná velikost mapy.");
            }

            // The height keeps the aspect ratio of the bounds. Example: bounds 2000 by 1000 with
            // width 800 give height 400. Abs makes negative bounds sizes work.
            int height = Convert.ToInt32(Math.Abs(width * (bounds.Height / bounds.Width)));

            if (height <= 0)
            {
                throw new Exception("Chybná velikost mapy.");
            }

            Bitmap bitmap;

            // Invalid dimensions, for example a non-positive width or an oversized height, make
            // the Bitmap constructor throw. The exception is rethrown with the computed height in
            // the message.
            try
            {
                bitmap = new Bitmap(width, height);
            }
            catch (ArgumentException ex)
            {
                throw new ArgumentException(string.Format("Výška obrázku ({0}) vypočítaná z poměru skutečných souřadnic a zadané šířky obrázku je mimo systémem akceptovanou mez.", height), "height", ex);
            }

            Graphics graph = Graphics.FromImage(bitmap);
            graph.FillRectangle(new SolidBrush(backgroundColor), 0, 0, bitmap.Width, bitmap.Height);


            // A step of zero or less draws no grid. This check also keeps the loops below from
            // never ending.
            if (gridStep > 0)
            {
                //pero pro čáry
                Pen pen = new Pen(gridColor);

                //kolikrát je nutné zvětšit vzdálenosti, aby to odpovídalo rozměrům mapy
                double stepx = Math.Abs(width / bounds.Width);
                double right;
                double left;

                double top;
                double bottom;

                //polohy souřadných rohů se zarovnají vzhledem k tomu,jak zadal uživatel (některé souřadnice jsou uváděny záporně)
                left = bounds.Left;
                right = bounds.Right;

                top = bounds.Top;
                bottom = bounds.Bottom;

                // The bounds are swapped so that both loops run upward from the smaller coordinate
                // and the first line falls on pixel 0.
                if (bounds.Left > bounds.Right)
                {
                    left = bounds.Right;
                    right = bounds.Left;
                }

                if (bounds.Top > bounds.Bottom)
                {
                    top = bounds.Bottom;
                    bottom = bounds.Top;
                }

                // Example: width 800 over 2000 units gives 0.4 px per unit, so gridStep 100 draws
                // a line every 40 px, 21 lines from 0 to 800 inclusive.
                for (double x = left; x <= right; x = x + gridStep)
                {
                    float vzdX = Convert.ToSingle((x - left) * stepx);
                    graph.DrawLine(pen, vzdX, 0, vzdX, height);
                }

                for (double y = top; y <= bottom; y = y + gridStep)
                {
                    float vzdY = Convert.ToSingle((y - top) * stepx);
                    graph.DrawLine(pen, 0, vzdY, width, vzdY);
                }
            }

            // The Graphics is released before the bitmap is written to disk and disposed.
            graph.Dispose();

            bitmap.Save(fileName, imageFormat);
            bitmap.Dispose();
        }
    }
}
