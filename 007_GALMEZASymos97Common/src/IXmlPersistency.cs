using System.Xml;

namespace GALMEZA.Symos97.Common
{
    /// <summary>
    /// Objekt, který se umí uložit do XML uzlu a znovu z něj načíst.
    /// </summary>
    public interface IXmlPersistency
    {
        /// <summary>
        /// Načte objekt z uzlu, do kterého ho uložilo Save.
        /// </summary>
        /// <param name="node">Uzel pro načtení.</param>
        void Load(XmlNode node);

        /// <summary>
        /// Uloží objekt do uzlu (atributy nebo podřízené elementy).
        /// </summary>
        /// <param name="node">Uzel pro uložení.</param>
        void Save(XmlNode node);
    }
}
