/*
 * Shows a fixed-size dialog that lists each character from a list of entities with its numeric
 * code and every entity name mapped to it. The list constructor first groups the entities by
 * character code, then adds one list view row per code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using RentaZo.Common.Localizer;

namespace RentaZo.DocConverters.XML {
    internal partial class InconsistentEntitiesAnounceForm : Form {
        public InconsistentEntitiesAnounceForm() {
            InitializeComponent();

            ControlLocalizer.Instance.SetAllTexts(Assembly.GetExecutingAssembly(), this);

        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent and the localizer first, so lvEntities
        /// exists before any rows are added.
        /// </summary>
        public InconsistentEntitiesAnounceForm(List<XmlEntity_v2> entlist) : this(){
            // Keyed by the character's Int32 code, each value is an ArrayList of names in list
            // order; repeated names are kept.
            Hashtable chars = new Hashtable();
            ArrayList names;
            foreach (XmlEntity_v2 v in entlist) {
                if (!chars.ContainsKey(v.Character)) {
                    names = new ArrayList();
                    names.Add(v.Name);
                    chars.Add(v.Character, names);
                } else {
                    (chars[v.Character] as ArrayList).Add(v.Name);
                }
            }
            ArrayList charNames;
            string[] row;
            foreach (DictionaryEntry charpair in chars) {
                charNames = (charpair.Value as ArrayList);
                // Rows follow Hashtable order, not list order. Code 8596 with names harr and xharr
                // gives the columns: the character, "8596" and "&harr; &xharr; ".
                row = new string[] { ((char)(Int32) charpair.Key).ToString(), charpair.Key.ToString(), ""};
                for (int i= 0; i < charNames.Count; i++)
                    row[2] = row[2] + "&" + charNames[i] + "; ";

                lvEntities.Items.Add(new ListViewItem(row));

            }
        }
    }
}
