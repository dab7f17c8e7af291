/*
 * Collects tag configurations by name while a document is scanned. AddTag merges repeated names
 * into one XmlTag_v2 and records each occurrence, and AddEndOccurence later closes the most recent
 * open occurrence of that tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RentaZo.DocConverters.XML
{
	using System;
	using System.Collections;

 /// <summary>
	/// Summary description for XmlTagList.
	/// </summary>
  [System.Serializable]
	internal class XmlTagList_v2
	{
	  private ArrayList tags = new ArrayList();

	  #region interface
    /// <summary>
    /// Lookup is a linear scan by exact name. Inline is only ever switched on for an existing tag,
    /// never off.
    /// </summary>
    internal XmlTag_v2 AddTag(string name, string[] attributes, int beginLine, int endLine, bool inline)
	  {
	    foreach(XmlTag_v2 t in tags) 
	      if (t.Name==name)
	      {
	        t.AddAttributes(attributes);
	        t.AddOccurence(beginLine, endLine);
          if (inline) t.Inline = true;
	        return t;
	      }
	    XmlTag_v2 newt = new XmlTag_v2(name);
	    newt.AddAttributes(attributes);
	    newt.AddOccurence(beginLine,endLine);
      newt.Inline = inline;
	    tags.Add(newt);
	    return newt;
	  }

    public XmlTag_v2 AddEndOccurence(string name, int line)
	  {
	    foreach(XmlTag_v2 t in tags) if (t.Name==name) { t.AddEndOccurence(line);return t;}
	    return null;
	  }

    public IEnumerator GetEnumerator() {return tags.GetEnumerator();}
	  #endregion interface
	}
}
