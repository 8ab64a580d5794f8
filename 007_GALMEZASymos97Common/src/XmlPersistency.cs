using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Xml;
using GALMEZA.Library;

namespace GALMEZA.Symos97.Common
{
    /// <summary>
    /// Ukládání bodů, obdélníků a kolekcí do XML.
    /// Kolekce: SetArrayList vytvoří pod uzlem element se jménem kolekce a v něm pro každou položku
    /// element "item", do kterého položka uloží sama sebe (IXmlPersistency.Save). GetNodeListForArrayList
    /// vrací tyto elementy položek, takže je načítací kód předá Load položky.
    /// </summary>
    public static class XmlPersistency
    {
        private const string nodeKeyItem = "item";
        private const char valueSeparator = ';';

        #region Attributes

        /// <summary>
        /// Bod uložený jako "x;y" (invariantní kultura); chybějící atribut vrací výchozí hodnotu.
        /// </summary>
        public static PointF GetAttribute(XmlNode node, string name, PointF dflt)
        {
            float[] values = GetValues(node, name);
            return (values == null) ? dflt : new PointF(values[0], values[1]);
        }

        /// <summary>
        /// Obdélník uložený jako "x;y;šířka;výška" (invariantní kultura); chybějící atribut vrací výchozí hodnotu.
        /// </summary>
        public static RectangleF GetAttribute(XmlNode node, string name, RectangleF dflt)
        {
            float[] values = GetValues(node, name);
            return (values == null) ? dflt : new RectangleF(values[0], values[1], values[2], values[3]);
        }

        public static void SetAttribute(XmlNode node, string name, PointF value)
        {
            SetValues(node, name, value.X, value.Y);
        }

        public static void SetAttribute(XmlNode node, string name, RectangleF value)
        {
            SetValues(node, name, value.X, value.Y, value.Width, value.Height);
        }

        private static float[] GetValues(XmlNode node, string name)
        {
            string text = MyXml.GetAttribute(node, name, (string)null);
            if (text == null)
                return null;
            string[] parts = text.Split(valueSeparator);
            float[] values = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                values[i] = float.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
            return values;
        }

        private static void SetValues(XmlNode node, string name, params float[] values)
        {
            string[] parts = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
                parts[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
            MyXml.SetAttribute(node, name, string.Join(valueSeparator.ToString(), parts));
        }

        #endregion

        #region Collections

        /// <summary>
        /// Elementy položek kolekce uložené SetArrayList. Pro chybějící uzel kolekce (null) vrací prázdný seznam.
        /// </summary>
        /// <param name="node">Uzel kolekce, který vrátilo SetArrayList.</param>
        public static XmlNodeList GetNodeListForArrayList(XmlNode node)
        {
            return (node == null) ? new XmlDocument().ChildNodes : node.SelectNodes("*");
        }

        /// <summary>
        /// Uloží kolekci: pod uzlem vytvoří element "name" a v něm pro každou položku element "item",
        /// do kterého se položka uloží. Vrací element kolekce.
        /// </summary>
        public static XmlNode SetArrayList(XmlNode node, string name, ArrayList list)
        {
            return SetItems(node, name, list);
        }

        /// <summary>
        /// Jako pro ArrayList; ukládají se hodnoty tabulky (klíč si položka ukládá sama).
        /// </summary>
        public static XmlNode SetArrayList(XmlNode node, string name, Hashtable table)
        {
            return SetItems(node, name, table.Values);
        }

        private static XmlNode SetItems(XmlNode node, string name, ICollection items)
        {
            XmlDocument doc = node.OwnerDocument;
            XmlNode listNode = doc.CreateNode(XmlNodeType.Element, name, String.Empty);
            node.AppendChild(listNode);
            foreach (IXmlPersistency item in items)
            {
                XmlNode itemNode = doc.CreateNode(XmlNodeType.Element, nodeKeyItem, String.Empty);
                listNode.AppendChild(itemNode);
                // Through the interface, so explicit implementations (ValueLayerDesign) are used too.
                item.Save(itemNode);
            }
            return listNode;
        }

        #endregion
    }
}
