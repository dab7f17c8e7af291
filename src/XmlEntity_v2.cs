/*
 * Describes one entity mapping in the XML filter configuration: an entity name, the Unicode
 * character value it stands for, and how it is represented, with RentaZoTag as the default. Save
 * writes it as a single Entity element with name, type and unicode attributes, and Load reads that
 * same shape back, so the enum names Save writes are exactly the strings Load accepts. GetInfo
 * supplies a localized short label for the representation type from the executing assembly's
 * resources.
 */
namespace RentaZo.DocConverters.XML {
    using System;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Schema;
    using System.Reflection;

    using RentaZo.DocConverterFramework;
    using RentaZo.DocConverters.PlainText;
    using RentaZo.Common;

    [Serializable]
    /// <summary>
    /// Represents an XMLEntity in the XML format
    /// </summary>

    public class XmlEntity_v2 {
        private const string Tag_Entity = "Entity";
        private const string Att_Name = "name";
        private const string Att_Type = "type";
        private const string Att_Unicode = "unicode";

        private string name;
        /// <summary>
        /// Save writes this in decimal and Load parses it back with Int32.Parse.
        /// </summary>
        private Int32 character;
        private EntityRepresentationType type = EntityRepresentationType.RentaZoTag;

        public XmlEntity_v2(string name) {
            this.name = name;
        }

        public XmlEntity_v2(string name, EntityRepresentationType type, Int32 character) {
            this.name = name;
            this.type = type;
            this.character = character;
        }

        public string Name {
            get {
                return name;
            }
        }

        public Int32 Character {
            get {
                return character;
            }
            set {
                character = value;
            }
        }

        public EntityRepresentationType Type {
            get {
                return type;
            }
            set {
                type = value;
            }
        }

        /// <summary>
        /// Each of the three known types maps to an abbreviation resource key; any other value
        /// yields an empty string.
        /// </summary>
        internal string GetInfo() {
            switch (type) {
                case EntityRepresentationType.Character:
                    return RentaZoResourceManager.Instance.GetString(
                        Assembly.GetExecutingAssembly(),
                        "XmlFormatConfiguratorForm.AbrevEntityCharacter");

                case EntityRepresentationType.InlineTag:
                    return RentaZoResourceManager.Instance.GetString(
                         Assembly.GetExecutingAssembly(),
                         "XmlFormatConfiguratorForm.AbrevEntityInlineTag");

                case EntityRepresentationType.RentaZoTag:
                    return RentaZoResourceManager.Instance.GetString(
                         Assembly.GetExecutingAssembly(),
                         "XmlFormatConfiguratorForm.AbrevEntityRentaZoTag");

                default:
                    return "";
            }
        }

        /// <summary>
        /// Writes one empty Entity element with no child nodes.
        /// </summary>
        internal void Save(XmlTextWriter config) {
            config.WriteStartElement(Tag_Entity);
            config.WriteAttributeString(Att_Name, name);
            config.WriteAttributeString(Att_Type, type.ToString());
            config.WriteAttributeString(Att_Unicode, character.ToString());
            config.WriteEndElement();
        }

        /// <summary>
        /// Expects the reader on an Entity element and reads the name, unicode and type attributes;
        /// a missing attribute or an unrecognized type returns null without calling Read. A
        /// non-numeric unicode value makes Int32.Parse throw.
        /// </summary>
        internal static XmlEntity_v2 Load(XmlTextReader config, XmlFilterConfiguration_v2.XmlConfigVersion detectedversion) {
            if (config.NodeType != XmlNodeType.Element || config.Name != Tag_Entity) return null;
            if (!config.MoveToAttribute(Att_Name)) return null;
            XmlEntity_v2 xeNew = new XmlEntity_v2(config.Value);
            if (!config.MoveToAttribute(Att_Unicode)) return null;
            xeNew.character = Int32.Parse(config.Value);
            if (!config.MoveToAttribute(Att_Type)) return null;
            switch (config.Value) {
                case "Character":
                    xeNew.type = EntityRepresentationType.Character;
                    break;
                case "RentaZoTag":
                    xeNew.type = EntityRepresentationType.RentaZoTag;
                    break;
                case "InlineTag":
                    xeNew.type = EntityRepresentationType.InlineTag;
                    break;
                default:
                    return null;
            }
            // The reader is advanced past the element only after a successful load, so the
            // caller's read loop resumes at the next node.
            config.Read();
            return xeNew;
        }
    }
}
