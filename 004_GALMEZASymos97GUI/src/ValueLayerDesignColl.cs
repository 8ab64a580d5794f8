/*
 * Keeps an ordered list of value and color steps forming a color scale, built item by item or as
 * evenly spaced runs from a start and increment, or from a minimum and maximum rounded to a step
 * chosen by the span. The list can be enumerated, turned into Win32 color integers (optionally
 * arranged around one chosen color and trimmed to a maximum count), and saved to or loaded from
 * XML nodes or .vld files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using GALMEZA.Library;
using GALMEZA.Symos97.Common;


namespace GALMEZA.Symos97.GUI
{
	public class ValueLayerDesignColl : IEnumerable, IXmlPersistency, ICloneable
	{
		public static readonly Color DefaultStartColor = Color.Cyan;
		public static readonly Color DefaultEndColor = Color.Navy;
		/// <summary>
		/// With these defaults SetRangeDefault gives ten steps, 0, 0.05, 0.1 up to 0.45, colored
		/// between DefaultStartColor and DefaultEndColor.
		/// </summary>
		public const double DefaultStartValue = 0;
		public const double DefaultIncrement = 0.05;
		public const int DefaultCount = 10;

		public const string FileExt = "vld";
		public const string FileFilter = "Desing škály hodnot (*.vld)|*.vld";
		/// <summary>
		/// {0} fills both the opening and the closing tag, so Save(string) starts from an empty
		/// root element named after nodeFile.
		/// </summary>
		private const string docFile = "<?xml version=\"1.0\" encoding=\"UNICODE\"?><{0}></{0}>";
		private const string nodeFile = "ValueLayerDesign";
		private const string nodeKeyGeneral = "ValueLayerDesignColl";

		//-------------

		private List<ValueLayerDesign> _ItemColl;

		public ValueLayerDesignColl() : this(100)
		{
		}

		public ValueLayerDesignColl(int capacity)
		{
			_ItemColl = new List<ValueLayerDesign>(capacity);
		}

		public ValueLayerDesign Add(ValueLayerDesign item)
		{
			_ItemColl.Add(item);
			return item;
		}

		public ValueLayerDesign Add()
		{
			return Add(new ValueLayerDesign());
		}

		/// <summary>
		/// Appends without clearing; item i gets startValue + increment * i rounded to 10 decimals,
		/// which turns 0.05 * 3 = 0.15000000000000002 into 0.15, and its color from
		/// MyDrawing.GetColor given both end colors, count and i. A count of zero or less adds
		/// nothing.
		/// </summary>
		public void AddRange(double startValue, double increment, int count, Color startColor, Color endColor)
		{
			for (int i=0; i<count; i++)
			{
				_ItemColl.Add(new ValueLayerDesign( Math.Round(startValue + increment * i, 10), MyDrawing.GetColor(startColor, endColor, count, i) ));
			}
		}

		public void SetRange(double startValue, double increment, int count, Color startColor, Color endColor)
		{
			_ItemColl.Clear();
			this.AddRange(startValue, increment, count, startColor, endColor);
		}

        /// <summary>
        /// Replaces the list with DefaultCount + 1 = 11 steps; the step and the start are rounded
        /// to 0.001 for spans under 1, to 0.1 under 10, to whole numbers under 100 and to tens
        /// above that, while spans under 0.1 are left unrounded. For 3.27 to 8.91 the step is 0.6
        /// from 3.3, ending at 9.3; for 123 to 987 it is round(8.64) * 10 = 90 from 120, ending at
        /// 1020.
        /// </summary>
        public void SetRange(double minValue, double maxValue, Color startColor, Color endColor)
        {
            _ItemColl.Clear();
            double increment;
            if (maxValue - minValue < 0.1)
            {
                increment = (maxValue - minValue) / ValueLayerDesignColl.DefaultCount;
                this.AddRange(minValue, increment, ValueLayerDesignColl.DefaultCount + 1, startColor, endColor);

            }
            else if (maxValue - minValue < 1)
            {
                increment = Math.Round((maxValue - minValue) / ValueLayerDesignColl.DefaultCount, 3);
                this.AddRange(Math.Round(minValue, 3), increment, ValueLayerDesignColl.DefaultCount + 1, startColor, endColor);
            }
            else if (maxValue - minValue < 10)
            {
                increment = Math.Round((maxValue - minValue) / ValueLayerDesignColl.DefaultCount, 1);
                this.AddRange(Math.Round(minValue, 1), increment, ValueLayerDesignColl.DefaultCount + 1, startColor, endColor);
            }
            else if (maxValue - minValue < 100)
            {
                increment = Math.Round((maxValue - minValue) / ValueLayerDesignColl.DefaultCount);
                this.AddRange(Math.Round(minValue), increment, ValueLayerDesignColl.DefaultCount + 1, startColor, endColor);
            }
            else
            {
                increment = Math.Round((maxValue - minValue) / ValueLayerDesignColl.DefaultCount / 10) * 10;
                this.AddRange(Math.Round(minValue / 10) * 10, increment, ValueLayerDesignColl.DefaultCount + 1, startColor, endColor);
            }
        }

        /// <summary>
        /// Same banding as the four-argument overload, using DefaultStartColor and DefaultEndColor.
        /// </summary>
        public void SetRange(double minValue, double maxValue)
        {
            _ItemColl.Clear();
            double increment;
            if (maxValue - minValue < 0.1)
            {
                increment = (maxValue - minValue) / ValueLayerDesignColl.DefaultCount;
                this.AddRange(minValue, increment, ValueLayerDesignColl.DefaultCount + 1, ValueLayerDesignColl.DefaultStartColor, ValueLayerDesignColl.DefaultEndColor);

            }
            else if (maxValue - minValue < 1)
            {
                increment = Math.Round((maxValue - minValue) / ValueLayerDesignColl.DefaultCount, 3);
                this.AddRange(Math.Round(minValue, 3), increment, ValueLayerDesignColl.DefaultCount + 1, ValueLayerDesignColl.DefaultStartColor, ValueLayerDesignColl.DefaultEndColor);
            }
            else if (maxValue - minValue < 10)
            {
                increment = Math.Round((maxValue - minValue) / ValueLayerDesignColl.DefaultCount, 1);
                this.AddRange(Math.Round(minValue, 1), increment, ValueLayerDesignColl.DefaultCount + 1, ValueLayerDesignColl.DefaultStartColor, ValueLayerDesignColl.DefaultEndColor);
            }
            else if (maxValue - minValue < 100)
            {
                increment = Math.Round((maxValue - minValue) / ValueLayerDesignColl.DefaultCount);
                this.AddRange(Math.Round(minValue), increment, ValueLayerDesignColl.DefaultCount + 1, ValueLayerDesignColl.DefaultStartColor, ValueLayerDesignColl.DefaultEndColor);
            }
            else
            {
                increment = Math.Round((maxValue - minValue) / ValueLayerDesignColl.DefaultCount / 10) * 10;
                this.AddRange(Math.Round(minValue / 10) * 10, increment, ValueLayerDesignColl.DefaultCount + 1, ValueLayerDesignColl.DefaultStartColor, ValueLayerDesignColl.DefaultEndColor);
            }
        }

        public void SetRangeDefault()
		{
			this.SetRange(0, ValueLayerDesignColl.DefaultIncrement, ValueLayerDesignColl.DefaultCount, ValueLayerDesignColl.DefaultStartColor, ValueLayerDesignColl.DefaultEndColor);
		}

		public int Count
		{ 
			get { return _ItemColl.Count; }
		}

		/// <summary>
		/// Reports whether the item was present, then removes its first occurrence;
		/// ValueLayerDesign does not override Equals, so only the same instance matches.
		/// </summary>
		public bool Remove(ValueLayerDesign item)
		{
			bool result = _ItemColl.Contains(item);
			_ItemColl.Remove(item);
			return result;
		}

		/// <summary>
		/// ToWin32 packs red, green and blue into one int and drops alpha; the array keeps the list
		/// order.
		/// </summary>
		public int[] GetColorsAsWin32Array()
		{
			int[] result = new int[_ItemColl.Count];
			int i = 0;
			foreach(ValueLayerDesign item in _ItemColl)
			{
				result[i++] = ColorTranslator.ToWin32(item.Color);
			}
			return result;
		}

		/// <summary>
		/// Color equality also compares whether a color is named, so Color.White does not match the
		/// same ARGB value built with FromArgb.
		/// </summary>
		public int IndexOf(Color color)
		{
			for (int i=0; i<_ItemColl.Count; i++)
			{
				if (_ItemColl[i].Color == color)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// If nearColor is missing, it overwrites the first entry when Count equals maxCount, is
		/// put in front when the list is shorter, and overwrites the first of the first maxCount
		/// entries when the list is longer; if it is present and the list fits, the list is
		/// returned unchanged.
		/// </summary>
		public int[] GetColorsAsWin32Array(Color nearColor, int maxCount)
		{
			int[] result;

			// если цвет есть, но количество цветов достаточно
			int intoIndex = this.IndexOf(nearColor);
			int intoColor = ColorTranslator.ToWin32(nearColor);
			if ((intoIndex >= 0) && (_ItemColl.Count <= maxCount))
			{
				result = GetColorsAsWin32Array();
			}
			// если цвета нет и количество цветов АБСОЛЮТНО достаточно
			else if ((intoIndex < 0) && (_ItemColl.Count == maxCount))
			{
				result = GetColorsAsWin32Array();
				result[0] = intoColor;
			}
			// если цвета нет и количество цветов достаточно
			else if ((intoIndex < 0) && (_ItemColl.Count < maxCount))
			{
				int[] tempArray = GetColorsAsWin32Array();
				result = new int[tempArray.Length + 1];
				Array.Copy(tempArray, 0, result, 1, tempArray.Length);
				result[0] = intoColor;
			}
			// если цвета нет и количество цветов избыточно
			else if (intoIndex < 0)
			{
				int[] tempArray = GetColorsAsWin32Array();
				result = new int[maxCount];
				Array.Copy(tempArray, 0, result, 0, maxCount);				
				result[0] = intoColor;
			}
			else
			{
				// Color present but the list is too long: three copies of the list are laid end to
				// end and a window of maxCount entries is cut so that nearColor lands at index
				// maxCount / 3, wrapping around. For 12 colors, maxCount 9 and nearColor at index
				// 1, startIndex is 12 + 1 - 3 = 10, giving colors 10, 11, 0, 1 through 6.
				int[] tempArray = GetColorsAsWin32Array();
				int[] temp = new int[3 * tempArray.Length];
				int startIndex = tempArray.Length + intoIndex - maxCount / 3;
				result = new int[maxCount];
				Array.Copy(tempArray, 0, temp, 0, tempArray.Length);
				Array.Copy(tempArray, 0, temp, tempArray.Length, tempArray.Length);
				Array.Copy(tempArray, 0, temp, 2 * tempArray.Length, tempArray.Length);
				Array.Copy(temp, startIndex, result, 0, maxCount);				
			}

			return result;
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return _ItemColl.GetEnumerator();
		}

		#endregion

		#region IXmlPersistency Members

		/// <summary>
		/// FileMode.Create replaces any existing file; an empty name throws
		/// InvalidOperationException.
		/// </summary>
		public void Save(string fileName)
		{
			if (fileName.Length == 0) throw new InvalidOperationException("Missing 'fileName'.");

			// создаем объкт с текстом XML документа
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(string.Format(docFile, nodeFile));

			// сохраняем данные объекта в первом узле xml документа
			this.Save(xmlDoc.DocumentElement);

			// создаем поток файла и сохраняем XML документ в выбранный Stream (открытый поток)
			System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
			xmlDoc.Save(fs);
			fs.Close();
		}

		/// <summary>
		/// Appends the file's items to the current ones, so a caller who wants only the file's
		/// contents must call Clear first.
		/// </summary>
		public void Load(string fileName)
		{
			if (fileName.Length == 0) throw new InvalidOperationException("Missing 'fileName'.");

			XmlDocument xmlDoc = new XmlDocument();
			// Stops XmlDocument from resolving external resources, such as DTDs, that the file
			// refers to.
			xmlDoc.XmlResolver = null;

			// создаем поток для чтения XML документа из выбранного Stream (открытый поток)
			System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			xmlDoc.Load(fs);
			fs.Close();

			try
			{
				// загружаем данные объекта из подготовленного xml документа
				this.Load(xmlDoc.DocumentElement);
			}
			catch
			{
				throw;
			}
		}

		public void Save(XmlNode node)
		{			
			XmlPersistency.SetArrayList(node, nodeKeyGeneral , new ArrayList(this._ItemColl));
		}

		/// <summary>
		/// Each entry returned by GetNodeListForArrayList goes to a new item's Load, which looks
		/// for a ValueLayerDesign element beneath that entry.
		/// </summary>
		public void Load(XmlNode node)
		{
			XmlNode item = node.SelectSingleNode(nodeKeyGeneral);
			XmlNodeList items = GALMEZA.Symos97.Common.XmlPersistency.GetNodeListForArrayList(item);
			
			foreach (XmlNode subNode in items)
			{
				ValueLayerDesign vld = new ValueLayerDesign();
				((IXmlPersistency)vld).Load(subNode);
				this.Add(vld);
			}
		}

		public void Clear()
		{
			_ItemColl.Clear();
		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Cloning each item means edits to the copy leave the original untouched; the extra
		/// DefaultCount capacity leaves room for new items.
		/// </summary>
		public object Clone()
		{
			ValueLayerDesignColl result = new ValueLayerDesignColl(_ItemColl.Count + DefaultCount);
			foreach (ValueLayerDesign item in this._ItemColl)
			{
				result.Add((ValueLayerDesign)item.Clone());
			}
			return result;
		}

		#endregion
	}
}
