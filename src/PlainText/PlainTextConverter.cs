using System.Collections;
using System.Text;

namespace RentaZo.DocConverters.PlainText
{
    /// <summary>
    /// The plain text converter of the program; here only its list of code pages.
    /// </summary>
    public class PlainTextConverter
    {
        /// <summary>
        /// The code pages that this machine offers: first the names of all of them, then, in the
        /// same order, their code page numbers as strings.
        /// </summary>
        public ArrayList generateCodePages()
        {
            ArrayList names = new ArrayList();
            ArrayList keys = new ArrayList();
            foreach (EncodingInfo info in Encoding.GetEncodings())
            {
                names.Add(info.GetEncoding().EncodingName);
                keys.Add(info.CodePage.ToString());
            }
            names.AddRange(keys);
            return names;
        }
    }
}
