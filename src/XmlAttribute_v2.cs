/*
 * Holds one attribute's settings in the XML filter configuration: its name, whether it is
 * translatable outright or only depending on name-value pairs on its tag, the required and
 * filtered flags, where its value goes as context or comment, and how a list of values makes it
 * nontranslatable. Save writes these as one Attribute element with two child lists, and Load reads
 * that layout back, returning null when a needed part is missing or unknown. GetInfo turns the
 * settings into a short localized summary, and IsTranslatable applies the conditions to a tag's
 * attributes.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using RentaZo.Common;
using RentaZo.DocConverters.XML;
 
namespace RentaZo.DocConverters.XML
{
	/// <summary>
	/// Summary description for XmlAttribute.
  /// Contains 3 types of informations...
  /// It contains the info nontranslatble attribute with its setting...
  /// A normal attribute with its settings
  /// A tranlsatable attribute  with its seting.
  /// Translatability may also depend on attribute name-value pairs present on the tag.
	/// </summary>
  [Serializable]
	public class XmlAttribute_v2
	{
	  /// <summary>
	  /// These names form the saved format shared by Save and Load; renaming one makes existing
	  /// files fail to load.
	  /// </summary>
	  private const string Tag_Attribute = "Attribute";
	  private const string Att_Name = "name";
	  private const string Att_Translatable = "translatable";
	  private const string Att_Required = "required";
	  private const string Att_Filtered = "filtered";
	  private const string Att_Context = "context";
    private const string Att_Comment = "comment";
	  private const string Att_NonTransType = "nontranstype";
	  private const string Tag_NonTransSpecificValues = "NonTransSpecificValues";
	  private const string Tag_NonTransSpecificValue = "NonTransSpecificValue";
	  private const string Att_Value = "value";
	  private const string Val_Yes = "yes";
	  private const string Val_No = "no";

    private const string Tag_TranslatabilityConditions = "TranslatabilityConditions";
    private const string Tag_TranslatabilityCondition = "TranslatabilityCondition";
    /// <summary>
    /// A single name-value pair; IsTranslatable counts it as present on a tag only when one
    /// attribute equals both parts exactly.
    /// </summary>
    [Serializable]
    private struct TranslatabilityCondition
    {
      public string attname;
      public string attval;
    }


	  // general
	  private string name;
	  /// <summary>
	  /// A new attribute starts not required, not filtered, with no context or comment, not
	  /// translatable and with nontranstype None.
	  /// </summary>
	  private bool required = false;
    private bool filtered = false;
    private AttributeContextCommentType context = AttributeContextCommentType.None;
    private AttributeContextCommentType comment = AttributeContextCommentType.None;
    
    // translatable att
	  private AttributeTranslatabilityType translatable = AttributeTranslatabilityType.no;

	  // nontrans specific
	  private AttributeNontranslatebleTypeForTag nontranstype = AttributeNontranslatebleTypeForTag.None;

    // for prefiltering: atts translatable or excluded based on other att value?
	  private List<XmlAttribute_v2.TranslatabilityCondition> translatabilityConditions = new List<XmlAttribute_v2.TranslatabilityCondition>();
    /// <summary>
    /// Values listed for the nontranstype rule; SetNonTransValues keeps them unique, while Load
    /// adds them as read, repeats included.
    /// </summary>
    private List<string> specifiedValues = new List<string>();
	  #region interface
	  /// <summary>
	  /// Sets only the name, which has no setter afterwards; every other setting keeps the field
	  /// defaults.
	  /// </summary>
	  public XmlAttribute_v2(string name)
	  {
	    this.name=name;
	  }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="a"></param>
    public XmlAttribute_v2(XmlAttribute_v2 a)
    {
      // Copies both lists item by item, so later changes to either object's lists do not reach the
      // other.
      this.context = a.context;
      this.comment = a.comment;
      this.filtered = a.filtered;
      this.name= a.name;
      this.nontranstype= a.nontranstype;
      this.required= a.required;
      this.specifiedValues.Clear();foreach (string val in a.specifiedValues) this.specifiedValues.Add( val);
      translatable= a.translatable;
      this.translatabilityConditions.Clear();foreach(XmlAttribute_v2.TranslatabilityCondition th in a.translatabilityConditions) { XmlAttribute_v2.TranslatabilityCondition t = new XmlAttribute_v2.TranslatabilityCondition(); t.attval = th.attval; t.attname = th.attname; this.translatabilityConditions.Add(t);}
    }

    public string Name
	  {
	    get{return this.name;}
	  }
	  // att props
    public AttributeTranslatabilityType Translatable
	  {
	    get{return this.translatable;}
	    set{translatable=value;}
	  }

    public bool Required
    {
      get{return this.required;}
      set{required=value;}
    }

    public bool Filtered
    {
      get { return this.filtered; }
      set { filtered = value; }
    }

    public AttributeContextCommentType ContextType
    {
      get { return context; }
      set { context = value; }
    }
    public AttributeContextCommentType CommentType
    {
      get { return comment; }
      set { comment = value; }
    }
    public AttributeNontranslatebleTypeForTag NonTransType
    {
      get {return nontranstype;}
      set{nontranstype=value;}
    }

    /// <summary>
    /// Returns a new array on each call, so editing it leaves the attribute unchanged;
    /// SetNonTransValues replaces the list.
    /// </summary>
    public string[] NonTransValues
    {
      get
      {
        string[] ret = new string[specifiedValues.Count];
        for(int i=0;i<specifiedValues.Count; i++) ret[i] = specifiedValues[i];
        return ret;
      }
    }

    /// <summary>
    /// Replaces the list, dropping repeats while keeping first-seen order: {"a","b","a"} becomes
    /// {"a","b"}. A null array throws NullReferenceException in the foreach.
    /// </summary>
    public void SetNonTransValues( string[] values)
    {
      specifiedValues.Clear();
      foreach(string v in values) if (!specifiedValues.Contains(v)) specifiedValues.Add(v);
    }
	  #endregion interface

    /// <summary>
    /// Joins localized abbreviations with semicolons in a fixed order: translatable, required,
    /// filtered, nontranstype rule, context, comment. Only translatable yes adds one; the two
    /// conditional kinds add nothing. For example, translatable yes, required and context Content
    /// give three abbreviations as A;B;C, and all defaults give an empty string.
    /// </summary>
    internal string GetInfo()
	  {
	  string inf = "";
	    if (translatable==AttributeTranslatabilityType.yes) inf+=RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevTranslatedAtt");
	    if (required) {if(inf.Length!=0) inf+=";";inf+=RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevRequired");}
      if (filtered) { if (inf.Length != 0) inf += ";"; inf += RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevFiltered"); }
      switch (nontranstype)
	    {
	    // NonTransIfNotSpecified uses the listed-translate abbreviation and NonTransIfSpecified
	    // the listed-nontranslate one; None adds nothing.
	    case AttributeNontranslatebleTypeForTag.NonTransIfNotSpecified: if(inf.Length!=0) inf+=";";inf+=RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevListedTranslateAtt");break;
	    case AttributeNontranslatebleTypeForTag.NonTransIfSpecified:if(inf.Length!=0) inf+=";";inf+=RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevListedNontranslateAtt");break;
	    }
	    switch (context)
	    {
	      case AttributeContextCommentType.Content: if (inf.Length != 0) inf += ";"; inf += RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevContextForChildren"); break;
	      case AttributeContextCommentType.ContentAndSibling: if (inf.Length != 0) inf += ";"; inf += RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevContextForSibling"); break;
	    }
      switch (comment)
      {
        case AttributeContextCommentType.Content: if (inf.Length != 0) inf += ";"; inf += RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevCommentForChildren"); break;
        case AttributeContextCommentType.ContentAndSibling: if (inf.Length != 0) inf += ";"; inf += RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevCommentForSibling"); break;
      }
      return inf;
	  }

	  #region xml save load
    /// <summary>
    /// Both lists are written even when empty, and they and the Attribute element end with
    /// WriteFullEndElement so each has an explicit end tag: for an empty list Load expects its Read
    /// to land on that end tag, and a self-closing tag would make it land on the next element and
    /// fail.
    /// </summary>
    internal void Save(XmlTextWriter config)
		{
			config.WriteStartElement(Tag_Attribute);
			config.WriteAttributeString(Att_Name, name);
			config.WriteAttributeString(Att_Translatable, translatable.ToString());
			config.WriteAttributeString(Att_Required,(required)?Val_Yes:Val_No);
      config.WriteAttributeString(Att_Filtered, (filtered) ? Val_Yes : Val_No);
			config.WriteAttributeString(Att_Context, context.ToString());
      config.WriteAttributeString(Att_Comment, comment.ToString());
			config.WriteAttributeString(Att_NonTransType, nontranstype.ToString());
			config.WriteStartElement(Tag_NonTransSpecificValues);
			foreach(string val in specifiedValues)
			{
				// With no content this becomes a self-closing element, which Load passes with a
				// single Read; an element with its own end tag would leave Load on that end tag
				// and make it return null.
				config.WriteStartElement(Tag_NonTransSpecificValue);
				config.WriteAttributeString(Att_Value, val);
				config.WriteEndElement();
			}
			config.WriteFullEndElement();

      config.WriteStartElement(Tag_TranslatabilityConditions);
      foreach (XmlAttribute_v2.TranslatabilityCondition cond in translatabilityConditions)
      {
        config.WriteStartElement(Tag_TranslatabilityCondition);
        config.WriteAttributeString(Att_Name,cond.attname);
        config.WriteAttributeString(Att_Value, cond.attval);
        config.WriteEndElement();
      }
      config.WriteFullEndElement();

			config.WriteFullEndElement();
		}
    
    /// <summary>
    /// Expects the reader on an Attribute start element and, on success, leaves it after that
    /// element's end tag so the caller can read the next one. Returns null when the element or a
    /// required XML attribute is missing or holds an unknown value; comment and
    /// TranslatabilityConditions may be absent.
    /// </summary>
    internal static XmlAttribute_v2 Load(XmlTextReader config, XmlFilterConfiguration_v2.XmlConfigVersion detectedversion)
		{
		  if (config.NodeType != XmlNodeType.Element || config.Name != Tag_Attribute) return null;
		  if (!config.MoveToAttribute(Att_Name)) return null;
			XmlAttribute_v2 xa = new XmlAttribute_v2(config.Value);
		  // Accepts only these four strings, the enum member names Save writes through ToString;
		  // anything else, including other case, rejects the element.
		  if (!config.MoveToAttribute(Att_Translatable)) return null;
		  switch(config.Value)
		  {
		  case Val_Yes: xa.translatable=AttributeTranslatabilityType.yes;break;
		  case Val_No: xa.translatable=AttributeTranslatabilityType.no;break;
      case "TranslatableIfAttNameValueNotPresent": xa.translatable = AttributeTranslatabilityType.TranslatableIfAttNameValueNotPresent; break;
      case "TranslatableIfAttNameValuePresent": xa.translatable = AttributeTranslatabilityType.TranslatableIfAttNameValuePresent; break;
		  default: return null;
		  }
		  if (!config.MoveToAttribute(Att_Required)) return null;
      // Any value other than exactly yes, such as no or Yes, gives false.
      xa.required = (config.Value == Val_Yes);
      if (!config.MoveToAttribute(Att_Filtered)) return null;
      xa.filtered = (config.Value == Val_Yes);
      if (!config.MoveToAttribute(Att_Context)) return null;
		  switch(config.Value)
		  {
		    case "None": xa.context=AttributeContextCommentType.None;break;
		    case "Content": xa.context=AttributeContextCommentType.Content;break;
		    case "ContentAndSibling": xa.context=AttributeContextCommentType.ContentAndSibling;break;
		    default: return null;
		  }
      // Comment may be absent and then defaults to None, but an unknown value still rejects the
      // element.
      if (!config.MoveToAttribute(Att_Comment)) xa.comment = AttributeContextCommentType.None;
      else
		  switch(config.Value)
		  {
		  case "None": xa.comment=AttributeContextCommentType.None;break;
		  case "Content": xa.comment=AttributeContextCommentType.Content;break;
		  case "ContentAndSibling": xa.comment=AttributeContextCommentType.ContentAndSibling;break;
		  default: return null;
		  }
		  if (!config.MoveToAttribute(Att_NonTransType)) return null;
		  // Unlike the switches above, an unknown value here is not rejected and leaves
		  // nontranstype at None.
		  switch(config.Value)
		  {
		  case "None": xa.nontranstype=AttributeNontranslatebleTypeForTag.None;break;
		  case "NonTransIfSpecified": xa.nontranstype=AttributeNontranslatebleTypeForTag.NonTransIfSpecified;break;
		  case "NonTransIfNotSpecified": xa.nontranstype=AttributeNontranslatebleTypeForTag.NonTransIfNotSpecified;break;
		  }
		  if (!config.ReadToFollowing(Tag_NonTransSpecificValues)) return null;
		  // Steps from the list's start tag to its first child, or to its end tag when the list is
		  // empty; the loop stops on that end tag, which shares the list's name, and rejects any
		  // other child.
		  config.Read();
		  while(config.Name != Tag_NonTransSpecificValues && !config.EOF)
		  {
		    if (config.Name!=Tag_NonTransSpecificValue) return null;
		    if (!config.MoveToAttribute(Att_Value)) return null;
        xa.specifiedValues.Add(config.Value);
		    config.Read();
		  }
		  // ReadEndElement throws XmlException if the reader is not on an end tag at this point.
		  config.ReadEndElement();//NonTranslatableSpecific

      // optional part: TranslatabilityConditions
      
      if (config.Name == Tag_TranslatabilityConditions)
      {
        // Reached only when TranslatabilityConditions directly follows; this Read steps onto its
        // first condition or its end tag.
        config.Read();
        xa.translatabilityConditions.Clear();
        // Each condition must be self-closing, so one Read reaches the next condition or the
        // list's end tag; a missing name or value rejects the whole element.
        while (config.Name == Tag_TranslatabilityCondition)
        {
          XmlAttribute_v2.TranslatabilityCondition condition = new XmlAttribute_v2.TranslatabilityCondition();
          if (!config.MoveToAttribute(Att_Name)) return null;
          condition.attname = config.Value;
          if (!config.MoveToAttribute(Att_Value)) return null;
          condition.attval = config.Value;
          xa.translatabilityConditions.Add(condition);
          config.Read();
        }
        config.ReadEndElement();
      }

      while (config.Name != Tag_Attribute && !config.EOF) config.Read(); //go behind stopped by new version or something occuring earlier e.g. TranslatabilityConditions

	    // The loop above stops at the first node named Attribute, normally this element's end tag,
	    // which this call consumes; any other node there makes ReadEndElement throw XmlException.
	    config.ReadEndElement();
	    return xa;
		}

	  /// <summary>
	  /// True when context or comment is Content or ContentAndSibling; with both at None it is
	  /// false.
	  /// </summary>
	  internal bool HasContextOrCommentSettings
	  {
	    get
	    {
	      if (this.context == AttributeContextCommentType.Content ||
	          this.context == AttributeContextCommentType.ContentAndSibling ||
	          this.comment == AttributeContextCommentType.Content ||
	          this.comment == AttributeContextCommentType.ContentAndSibling) 
            return true;
	      return false;
	    }
	  }

	  #endregion xml save load

    /// <summary>
    /// attribute is already accepted to be translatable
    /// 
    /// but consider the att name-value filtering!
    /// 
    /// </summary>
    /// <param name="tag"></param>
    /// <returns></returns>
    public bool IsTranslatable(ITag tag)
	  {
	    // Yes and no give a fixed answer and ignore the conditions.
	    if (this.translatable == AttributeTranslatabilityType.yes) return true;
	    if (this.translatable == AttributeTranslatabilityType.no) return false;
      // see the cond:
      if (this.translatable == AttributeTranslatabilityType.TranslatableIfAttNameValuePresent)
      { // apparently if you take matching attnames instead of values  you should make it strict, because you cant make OR on the name and the val...
        // True as soon as any tag attribute equals any condition in both name and value, compared
        // case-sensitively: with the condition (type, label), type="label" gives true but
        // type="Label" gives false. An empty condition list always gives false.
        foreach (Attr attr in tag.Attributes)
          foreach (XmlAttribute_v2.TranslatabilityCondition cond in translatabilityConditions)
            if (cond.attname == attr.Name && cond.attval == attr.Value)
              return true;
        return false;
      }
      if (this.translatable == AttributeTranslatabilityType.TranslatableIfAttNameValueNotPresent)
      {
        // The inverse of the case above: any exact name-value match gives false, no match gives
        // true, and an empty condition list always gives true.
        foreach (Attr attr in tag.Attributes)
          foreach (XmlAttribute_v2.TranslatabilityCondition cond in translatabilityConditions)
            if (cond.attname == attr.Name && cond.attval == attr.Value)
              return false;
        return true;
      }
	    // Reached only when translatable holds a value outside the four members tested above.
	    throw new Exception("This should be unreachable code!");
      
	  }


  }
}
