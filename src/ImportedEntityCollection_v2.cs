/*
 * Holds the imported entity name and code pairs kept in the settings XML. Save writes them as one
 * ImportedEntities element with an ImportedEntitie child per pair. Load reads the first such
 * element back into a new collection. Add keeps at most one name per code, and GetNameOfChar looks
 * a name up by code.
 */
using System;
using System.Collections;
using System.Xml;

using RentaZo.DocConverters.XML.EntityGroupes;

namespace RentaZo.DocConverters.XML {
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(ImportedEntityCollection_v2.Entity_v2))]
    public class ImportedEntityCollection_v2 {

        private const string Tag_ImportedEntities = "ImportedEntities";

        private const string Tag_ImportedEntitie = "ImportedEntitie";

        private const string Att_Name = "name";

        private const string Att_Value = "value";

        #region Inner classes
        
        [Serializable]
        public class Entity_v2 {
            public string name;
            public Int32 val;
        }

        #endregion

        /// <summary>
        /// Holds only Entity_v2 items: Save and GetNameOfChar cast each item, so any other type
        /// throws InvalidCastException.
        /// </summary>
        public ArrayList chars = new ArrayList();


        internal void Save(XmlWriter config) {
            config.WriteStartElement(Tag_ImportedEntities);

            foreach (Entity_v2 e in chars) {
                config.WriteStartElement(Tag_ImportedEntitie);
                config.WriteAttributeString(Att_Name, e.name);
                config.WriteAttributeString(Att_Value, e.val.ToString());
                config.WriteEndElement();
            }
            // The explicit closing tag is written even for an empty list, so Load's loop, which
            // stops at an EndElement named ImportedEntities, still finds one.
            config.WriteFullEndElement();
        }

        internal static ImportedEntityCollection_v2 Load(XmlTextReader config) {
            ImportedEntityCollection_v2 result = new ImportedEntityCollection_v2();
            // Only the first ImportedEntities element is read, because the return is inside the
            // loop; with no such element the result is null.
            while (config.ReadToFollowing(Tag_ImportedEntities)) {
                do {
                    // Children missing either attribute are skipped, and a value that is not a
                    // decimal number makes Int32.Parse throw FormatException.
                    config.Read();
                    if (config.Name == Tag_ImportedEntitie) {
                        if (config.MoveToAttribute(Att_Name)) {
                            Entity_v2 e = new Entity_v2();
                            e.name = config.Value;
                            if (config.MoveToAttribute(Att_Value)) {
                                e.val = Int32.Parse(config.Value);
                                result.chars.Add(e);
                            }
                        }
                    }
                } while ((config.NodeType != XmlNodeType.EndElement) || (config.Name != Tag_ImportedEntities));
                return result;
            }
            return null;
        }

        /// <summary>
        /// Linear scan; the first pair with this code wins, and null means the code was never
        /// added.
        /// </summary>
        public string GetNameOfChar(Int32 unicode) {
            foreach (Entity_v2 n in chars) {
                if (n.val == unicode)
                    return n.name;
            }
            return null;
        }

        public void Add(Int32 val, string name) {
            // The five predefined XML names are never stored, so they never reach the settings
            // XML.
            if (name == "amp" || name == "lt" || name == "gt" || name == "apos" || name == "quot")
                return;
            Entity_v2 ent = new Entity_v2();
            ent.name = name;
            ent.val = val;
            // The first name added for a code wins: Add(8596, "harr") then Add(8596, "xharr")
            // keeps only harr.
            foreach (Entity_v2 e in chars) {
                if (e.val == ent.val)
                    return;
            }
            chars.Add(ent);
        }


    }
}
