/*
 * Holds one attribute name and three flags that mark it translatable, required or filtered from
 * import, with a getter and setter for each flag and a short code for display.
 */
using System;

namespace RentaZo.DocConverters.XML
{
    /// <summary>
    /// Serializable.
    /// This class represents an xml attribute, with its name and filtering features.
    /// </summary>
    [Serializable]
    public class XMLAttribute
    {
        /// <summary>
        /// Public fields so XmlSerializer can write and read them. The parameterless constructor it
        /// uses leaves name null and every flag false.
        /// </summary>
        public string name;
        public bool translatable;
        public bool required;
        public bool filtered;

        /// <summary>
        /// Serializable default constructor.
        /// </summary>
        public XMLAttribute()
        {
        }

        /// <summary>
        /// Constructor that specifies the atrribute's name.
        /// The fields are default set to the default values. If you
        /// set them, make sure you want to override them.
        /// </summary>
        /// <param name="name">The name of the atribute.</param>
        public XMLAttribute(string name)
        {
            // Same flag values as the default constructor's implicit ones; only the name differs.
            this.name = name;
            filtered = false;
            translatable = false;
            required = false;
        }

        /// <summary>
        /// Gets the name of the attribute.
        /// </summary>
        /// <returns>The name.</returns>
        public String getName()
        {
            return name;
        }

        /// <summary>
        /// Returns a character-pair string, of the 
        /// filteringsettings of the attribute.
        /// </summary>
        /// <returns>A string.</returns>
        public string getTypeCode()
        {
            // Builds the code from two flags only, so filtered never shows. Example: translatable
            // and required give TR, required alone gives R, and neither gives an empty string.
            string s = "";
            if (translatable)
                s += "T";
            if (required)
                s += "R";
            return s;
        }

        /// <summary>
        /// Gets wether the attribute was deemed as
        /// translatable.
        /// </summary>
        /// <returns>TRUE, if the attribute is translatable.</returns>
        public bool getTranslatable()
        {
            return translatable;
        }

        /// <summary>
        /// Sets the translatability of the attribute.
        /// </summary>
        /// <param name="translated">The new translatability.</param>
        public void setTranslated(bool translated)
        {
            // The parameter is named translated, but it sets the translatable field that
            // getTranslatable and getTypeCode read.
            this.translatable = translated;
        }

        /// <summary>
        /// Gets wether the attribute was set to be
        /// required extraordinarily.
        /// </summary>
        /// <returns>TRUE, if the attribute is required.</returns>
        public bool getRequired()
        {
            return this.required;
        }

        /// <summary>
        /// Sets the required state of the attribute manually.
        /// </summary>
        /// <param name="required">Required or not.</param>
        public void setRequired(bool required)
        {
            this.required = required;
        }

        /// <summary>
        /// Gets wther the attribute was filtered.
        /// </summary>
        /// <returns>TRUE, if the attribute was set filtered.</returns>
        public bool getFiltered()
        {
            return this.filtered;
        }

        /// <summary>
        /// Sets wether the attribute is filtered (does not appear in import).
        /// </summary>
        /// <param name="filtered">Filtered or not</param>
        public void setFilterd(bool filtered)
        {
            // Sets the field read by getFiltered; it does not affect getTypeCode.
            this.filtered = filtered;
        }
    }
}
