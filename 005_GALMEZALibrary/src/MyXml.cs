/*
 * Reads and writes typed values as XML attribute text. Every typed getter goes through GetValue,
 * so a missing attribute gives the caller's default, while text that is present but malformed
 * makes the Parse call throw. Every typed setter formats its value as invariant-culture text and
 * passes it to the string SetAttribute, which creates the attribute if it is missing. The formats
 * are chosen so each setter's text parses back to the same value in the matching getter.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace GALMEZA.Library
{
    /// <summary>
    /// Čtení a zápis hodnot atributů XML uzlu. Čísla a data se ukládají v invariantní kultuře,
    /// chybějící atribut vrací zadanou výchozí hodnotu.
    /// </summary>
    public static class MyXml
    {
        #region Čtení

        public static string GetAttribute(XmlNode node, string name, string dflt)
        {
            string value = GetValue(node, name);
            // A present but empty attribute returns "" rather than the default.
            return value ?? dflt;
        }

        public static double GetAttribute(XmlNode node, string name, double dflt)
        {
            string value = GetValue(node, name);
            return value == null ? dflt : double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static float GetAttribute(XmlNode node, string name, float dflt)
        {
            string value = GetValue(node, name);
            return value == null ? dflt : float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static int GetAttribute(XmlNode node, string name, int dflt)
        {
            string value = GetValue(node, name);
            return value == null ? dflt : int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static bool GetAttribute(XmlNode node, string name, bool dflt)
        {
            string value = GetValue(node, name);
            // bool.Parse ignores case, so the "true"/"false" written by XmlConvert reads back
            // correctly.
            return value == null ? dflt : bool.Parse(value);
        }

        public static DateTime GetAttribute(XmlNode node, string name, DateTime dflt)
        {
            string value = GetValue(node, name);
            // RoundtripKind keeps the Utc/Local/Unspecified kind that the "o" format writes.
            return value == null ? dflt : DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>
        /// Barva je uložena jako celé číslo ARGB.
        /// </summary>
        public static Color GetAttribute(XmlNode node, string name, Color dflt)
        {
            string value = GetValue(node, name);
            // NumberStyles.Integer allows a leading sign, which matters because ARGB with alpha of
            // 128 or more is negative. For example, opaque white is stored as -1.
            return value == null ? dflt : Color.FromArgb(int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Pole je uloženo jako čísla oddělená středníkem.
        /// </summary>
        public static double[] GetAttribute(XmlNode node, string name, double[] dflt)
        {
            string value = GetValue(node, name);
            if (value == null)
                return dflt;
            // RemoveEmptyEntries skips empty items, so "1;;2" gives {1, 2}, and an empty attribute
            // gives an empty array rather than dflt.
            string[] parts = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            double[] result = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                result[i] = double.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
            return result;
        }

        #endregion

        #region Zápis

        public static void SetAttribute(XmlNode node, string name, string value)
        {
            XmlAttribute attr = node.Attributes[name];
            if (attr == null)
            {
                attr = node.OwnerDocument.CreateAttribute(name);
                node.Attributes.Append(attr);
            }
            // A null value is stored as an empty attribute, not removed, so the string getter then
            // returns "" instead of its default.
            attr.Value = value ?? string.Empty;
        }

        public static void SetAttribute(XmlNode node, string name, double value)
        {
            // "R" keeps enough digits for the value to parse back to the identical double.
            SetAttribute(node, name, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void SetAttribute(XmlNode node, string name, float value)
        {
            SetAttribute(node, name, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void SetAttribute(XmlNode node, string name, int value)
        {
            SetAttribute(node, name, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetAttribute(XmlNode node, string name, bool value)
        {
            // XmlConvert writes lowercase "true"/"false", independent of culture.
            SetAttribute(node, name, XmlConvert.ToString(value));
        }

        public static void SetAttribute(XmlNode node, string name, DateTime value)
        {
            // "o" is the round-trip ISO 8601 form, which includes the fractional seconds and the
            // offset or Z.
            SetAttribute(node, name, value.ToString("o", CultureInfo.InvariantCulture));
        }

        public static void SetAttribute(XmlNode node, string name, Color value)
        {
            // The whole colour, alpha included, is stored as one signed integer.
            SetAttribute(node, name, value.ToArgb().ToString(CultureInfo.InvariantCulture));
        }

        public static void SetAttribute(XmlNode node, string name, double[] value)
        {
            string[] parts = new string[value.Length];
            for (int i = 0; i < value.Length; i++)
                parts[i] = value[i].ToString("R", CultureInfo.InvariantCulture);
            // An empty array writes "", which reads back as an empty array.
            SetAttribute(node, name, string.Join(";", parts));
        }

        #endregion

        /// <summary>
        /// Vrací text atributu, nebo null, když atribut chybí.
        /// </summary>
        private static string GetValue(XmlNode node, string name)
        {
            // Nodes that cannot have attributes have a null Attributes collection, so they are
            // treated as missing the attribute.
            XmlAttribute attr = node.Attributes == null ? null : node.Attributes[name];
            return attr == null ? null : attr.Value;
        }
    }
}
