/*
 * Holds the configuration of one XML tag kind: behaviour flags, a list of uniquely named
 * XmlAttribute_v2 settings, and up to 16 begin/end line pairs where the tag was seen. Occurrences
 * are opened with AddOccurence and closed by AddEndOccurence, and the occurrence getters read them
 * back by slot. Save writes the flags and attributes as a Tag element with a nested Attributes
 * element, and Load reads that layout back, handing each attribute to XmlAttribute_v2.Load.
 * IsNonTranslatable and BreakSegmentAfterTag apply the configuration to a concrete ITag.
 */
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using RentaZo.Common;
using RentaZo.DocConverters.XML;
 
namespace RentaZo.DocConverters.XML
{
	/// <summary>
	/// This version supports the tag attributes configs.
  /// 
  /// Tag has list of attributes and has specific properties.
  /// </summary>
  
  [Serializable]
	public class XmlTag_v2
	{
	  /// <summary>
	  /// Element and attribute names of the saved configuration, with flags stored as the yes/no
	  /// values below. Save and Load must use the same strings.
	  /// </summary>
	  private const string Tag_Tag = "Tag";
	  private const string Att_Name = "name";
	  private const string Att_Placeholder = "placeholder";
	  private const string Att_Inline = "inline";
	  private const string Att_IsContext = "iscontxt";
	  private const string Att_NonTranslated = "nontranslated";
	  private const string Att_WSHandling = "wshandling";
	  private const string Val_Yes = "yes";
	  private const string Val_No = "no";
	  private const string Tag_Attributes = "Attributes";
    private const string Att_IsComment = "iscomment";
    private const string Att_BreakSegmentAfterTag = "breaksegmentaftertag";
    private const string Att_TreatAsSegmentPartBreak = "treatassegmentpartbreak";
    private const string Att_HideTranslatableAttsInDynamicNontransCase = "hidetranslatableattsindynamicnontranscase";

    public bool TreatAsSegmentPart
    {
      get { return this.treatAsSegmentPart; } set { this.treatAsSegmentPart = value; }
    }

    /// <summary>
    /// Write-only; the stored value is read back only through Save and BreakSegmentAfterTag(ITag).
    /// </summary>
    public SegmentBreakType BreakSegmentAfterTagType
    {
      set { this.breakSegmentAfterTag = value; }
    }

    /// <summary>
    /// Save stores these member names as text and Load matches them literally, so renaming a member
    /// makes saved configurations fall back to none.
    /// </summary>
    public enum SegmentBreakType
    {
      none = 0,
      BreakAfterOpenTag,
      BreakAfterCloseTag,
      BreakAfterAnyTag
    }

    private string name = "";
    private bool inline = false;
    private bool nontrans = false;
    private bool placeholder = false;
    private WSHandlingType wshandling = WSHandlingType.Inherit;
    private bool isContextID = false;
    private bool isComment = false;
    private bool treatAsSegmentPart = false;
    private SegmentBreakType breakSegmentAfterTag = SegmentBreakType.none;
	  private ArrayList attributes = new ArrayList();
    /// <summary>
    /// Defaults to true, and Load keeps this default when the attribute is absent from the file.
    /// </summary>
    private bool hideTranslatableAttsInDynamicNontransCase = true;
	  //Max 16 occurences are remembered!
	  private int[,] occurences = new int[16,2]; // each of its 16 indexes contain a {beginning, end} tuple denoting all the occurences of the tag within the document.

    #region properties

    public XmlTag_v2(string name)
		{
			this.name=name;
		}
		//Copy constructor
		public XmlTag_v2(XmlTag_v2 t)
		{
			// Attributes are cloned one by one so that edits to the copy do not reach the source
			// tag. The occurrence table is not copied and starts empty.
			attributes.Clear();
			foreach(XmlAttribute_v2 a in t.attributes) attributes.Add(new XmlAttribute_v2(a));
			this.inline = t.inline;
			this.isContextID = t.isContextID;
      this.isComment = t.isComment;
			this.name = t.name;
			this.nontrans = t.nontrans;
			this.wshandling = t.wshandling;
      this.breakSegmentAfterTag = t.breakSegmentAfterTag;
      this.placeholder = t.placeholder;
      this.treatAsSegmentPart = t.treatAsSegmentPart;
      this.hideTranslatableAttsInDynamicNontransCase = t.hideTranslatableAttsInDynamicNontransCase;
		}

		public string Name { 
			get{return name;}
		}

		public bool Inline
		{
			get{return inline;}
			set{inline=value;}
		}

    public bool HideTranslatableAttsInDynamicNontransCase
    {
      get { return hideTranslatableAttsInDynamicNontransCase; }
      set { hideTranslatableAttsInDynamicNontransCase = value; }
    }

    public bool Placeholder
    {
      get { return placeholder; }
      set { placeholder = value; }
    }

    public bool NonTranslated
    {
      get{return nontrans;}
      set{nontrans=value;}
    }
    
    public WSHandlingType WSHandling
    {
      get{return wshandling;}
      set{wshandling=value;}
    }

    public bool IsComment
    {
    	set { isComment = value; }
    	get { return isComment; }
    }
    public bool IsContextID
    {
      set {isContextID=value;}
      get {return isContextID;} 
    }

    #endregion properties
    /// <summary>
    /// Adds only names not yet present, including duplicates within the same call, so existing
    /// attribute settings are kept. Nothing is ever removed here.
    /// </summary>
    public void AddAttributes(params string[] attributenames)
	  { // so attributes are added but not removed
	    for (int i=0; i<attributenames.Length; i++)
	      {
	        bool found = false;
	        foreach(XmlAttribute_v2 att in attributes ) if(att.Name==attributenames[i]) found=true;
	        if (!found) attributes.Add(new XmlAttribute_v2(attributenames[i]));
	      }
	  }
    /// <summary>
    /// A slot counts as free while its begin line is 0, so the pair goes into the first such slot.
    /// Once all 16 slots are filled, further occurrences are silently ignored.
    /// </summary>
    public void AddOccurence(int beginline, int endline)
	  {
	    for(int i=0; i<16; i++) if(occurences[i,0]==0)
	    {
	      occurences[i,0]=beginline;
	      occurences[i,1]=endline;
        return;// only 1 occurence processed
	    }
	  }
    public void AddEndOccurence(int line)
	  {
	    for(int i=15; i>=0; i--) if(occurences[i,0]!=0 && occurences[i,1]==-1)
	    {
	      occurences[i,1]=line;
        return;// only 1 occurence processed
	    }
	  }
    /// <summary>
    /// Builds a fresh list, so callers can change it without touching the tag. Names are
    /// deduplicated.
    /// </summary>
    public List<string> GetAttributeNames()
	  {
	    List<string> attributenames = new List<string>(); 
	    foreach(XmlAttribute_v2 att in attributes)
	      if(!attributenames.Contains(att.Name))
	        attributenames.Add(att.Name);
	    return attributenames;

	  }
    public XmlAttribute_v2 GetAttribute(string name)
	  {
	    foreach (XmlAttribute_v2 att in attributes) if (att.Name==name) return att;
	    return null;

	  }

    /// <summary>
    /// Walks backwards so that RemoveAt does not shift unvisited items, and removes every attribute
    /// with that name.
    /// </summary>
    internal void RemoveAttribute(string attname)
    {
      for(int i=attributes.Count-1; i>=0; i--) if((attributes[i] as XmlAttribute_v2).Name==attname) attributes.RemoveAt(i);
    }
    /// <summary>
    /// occurences.Length counts both columns (32), so halving gives 16 slots. The method returns
    /// the index of the first free slot, which equals the count because slots fill from the front.
    /// </summary>
    internal int GetOccurenceCount()
	  {
	    for(int i=0; i<occurences.Length/2; i++) if (occurences[i,0]==0) return i;
	    return 16;
	  }
    internal int GetOccurenceStart(int idx) { return occurences[idx,0]; }
    internal int GetOccurenceEnd(int idx) { return occurences[idx,1]; }
    /// <summary>
    /// Counts earlier slots that share slot idx's begin line. For example, begins 4, 7, 4 with idx
    /// 2 give 1.
    /// </summary>
    internal int GetSameOccurenceCount(int idx)
	  {
	    int count=0;
	    for(int i=idx-1; i>=0; i--) if (occurences[i,0]==occurences[idx,0]) count++;
	    return count;
	  }
    /// <summary>
    /// Builds a semicolon-separated summary from localized abbreviations: inline or structural
    /// first, then optional non-translated and placeholder markers, always the whitespace mode,
    /// then optional context and comment markers.
    /// </summary>
    internal string GetInfo()//format with app consts.
	  {
	    string inf = "";
	    inf += (inline)?RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevInline"):RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevStruct");
      if (nontrans) inf+=";"+RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevNonTrans");
      if (placeholder) inf+=";"+RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevPlaceholder");
      inf+=";";
      switch(wshandling)
	    {
	    case WSHandlingType.Inherit: inf+=RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevInherit"); break;
	    case WSHandlingType.Normalize: inf+=RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevNormalize"); break;
	    case WSHandlingType.Preserve: inf+=RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevPreserve"); break;
	    }
      if (isContextID) inf+=";"+RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevContext");
      if (isComment) inf += ";" + RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AbrevComment");
	    return inf;
	  }
    /// <summary>
    /// Returns an empty string when no attribute has that name.
    /// </summary>
    internal string GetInfo(string attname)
	  {
	    foreach(XmlAttribute_v2 att in attributes) if (att.Name==attname) return att.GetInfo();
      return "";
	  }
	  #region xml save load
    /// <summary>
    /// Attributes is closed with WriteFullEndElement, so even an empty list gets a separate end
    /// tag. The loop in Load relies on that end tag to stop.
    /// </summary>
    internal void Save(XmlTextWriter config)
		{
			config.WriteStartElement(Tag_Tag);
			config.WriteAttributeString(Att_Name, name);
			config.WriteAttributeString(Att_Inline, (inline)?Val_Yes:Val_No);
			config.WriteAttributeString(Att_Placeholder,(placeholder)?Val_Yes:Val_No);
			config.WriteAttributeString(Att_IsContext, (isContextID)?Val_Yes:Val_No);
      config.WriteAttributeString(Att_IsComment, (isComment) ? Val_Yes : Val_No);
			config.WriteAttributeString(Att_NonTranslated, (nontrans)?Val_Yes:Val_No);
			config.WriteAttributeString(Att_WSHandling, this.wshandling.ToString());
      config.WriteAttributeString(Att_BreakSegmentAfterTag, breakSegmentAfterTag.ToString());
      config.WriteAttributeString(Att_TreatAsSegmentPartBreak, treatAsSegmentPart?Val_Yes:Val_No);
      config.WriteAttributeString(Att_HideTranslatableAttsInDynamicNontransCase, hideTranslatableAttsInDynamicNontransCase ? Val_Yes : Val_No);
			config.WriteStartElement(Tag_Attributes);
			foreach(XmlAttribute_v2 attribute in attributes)
				attribute.Save(config);
			config.WriteFullEndElement();
			config.WriteFullEndElement();
		}
    
    /// <summary>
    /// Expects the reader on a Tag start element. The attributes name, inline, placeholder,
    /// iscontxt, nontranslated and wshandling are required, and a missing one yields null; the
    /// other flags fall back to defaults.
    /// </summary>
    internal static XmlTag_v2 Load(XmlTextReader config, XmlFilterConfiguration_v2.XmlConfigVersion detectedversion)
		{
      if (config.NodeType != XmlNodeType.Element || config.Name != Tag_Tag) return null;
      if (!config.MoveToAttribute(Att_Name)) return null;
			XmlTag_v2 xt = new XmlTag_v2(config.Value);
      if (!config.MoveToAttribute(Att_Inline)) return null;
      xt.inline = (config.Value==Val_Yes);
      if (!config.MoveToAttribute(Att_Placeholder)) return null;
      xt.placeholder = (config.Value == Val_Yes);
      if (!config.MoveToAttribute(Att_IsContext)) return null;
      xt.isContextID =(config.Value==Val_Yes);
      if (!config.MoveToAttribute(Att_IsComment)) { xt.isComment = false; }
      else { xt.isComment = (config.Value == Val_Yes); }
      if (!config.MoveToAttribute(Att_NonTranslated)) return null;
      xt.nontrans =(config.Value==Val_Yes);
      if (!config.MoveToAttribute(Att_WSHandling)) return null;
      // An unknown value leaves the default Inherit.
      switch(config.Value)
	    {
	    case "Inherit": xt.wshandling=WSHandlingType.Inherit;break;
	    case "Preserve": xt.wshandling=WSHandlingType.Preserve;break;
	    case "Normalize": xt.wshandling=WSHandlingType.Normalize;break;
	    }
      if (!config.MoveToAttribute(Att_BreakSegmentAfterTag)) 
          xt.breakSegmentAfterTag = SegmentBreakType.none;
      else
        switch (config.Value)
        {
          case "none": xt.breakSegmentAfterTag = SegmentBreakType.none; break;
          case "BreakAfterOpenTag": xt.breakSegmentAfterTag = SegmentBreakType.BreakAfterOpenTag; break;
          case "BreakAfterCloseTag": xt.breakSegmentAfterTag = SegmentBreakType.BreakAfterCloseTag; break;
          case "BreakAfterAnyTag": xt.breakSegmentAfterTag = SegmentBreakType.BreakAfterAnyTag; break;
        }
      if (!config.MoveToAttribute(Att_TreatAsSegmentPartBreak))
      {
        xt.treatAsSegmentPart = false;
      }
      else
      {
        xt.treatAsSegmentPart = config.Value == Val_Yes;
      }
      if (config.MoveToAttribute(Att_HideTranslatableAttsInDynamicNontransCase))
      {
        xt.hideTranslatableAttsInDynamicNontransCase = config.Value == Val_Yes;
      }

      // After Read steps inside Attributes, each XmlAttribute_v2.Load call must advance the
      // reader, and a failed attribute aborts the whole tag with null. The loop ends on the
      // Attributes end tag, and the two ReadEndElement calls then consume that end tag and the Tag
      // end tag.
      if (!config.ReadToFollowing(Tag_Attributes)) return null;
      config.Read();
      while(config.Name != Tag_Attributes && !config.EOF)
      {
        XmlAttribute_v2 xa = XmlAttribute_v2.Load(config, detectedversion);
        if (xa == null) return null;
        xt.attributes.Add(xa);
      }
      config.ReadEndElement();
      config.ReadEndElement();
			return xt;
		}
	  #endregion xml save load
	  /// <summary>
	  /// Keeps the first attribute of a given name, so a later one with the same name is dropped.
	  /// The passed object itself is stored, not a copy.
	  /// </summary>
	  public void AddAttribute(XmlAttribute_v2 aa)
	  { 
	    foreach(XmlAttribute_v2 att in attributes) if(att.Name == aa.Name) return;
	    attributes.Add(aa);
	  }

    /// <summary>
    /// A tag flagged NonTranslated is always non-translatable. Otherwise each configured attribute
    /// is looked up in the tag, where the last match wins, and decides by its value list. For
    /// example, NonTransIfSpecified with values {no} and translate=no gives true, while
    /// NonTransIfNotSpecified gives true for any value outside its list. Other types and absent
    /// attributes never decide.
    /// </summary>
    public bool IsNonTranslatable(ITag tag)
	  {
	    if (this.NonTranslated) return this.NonTranslated;

	    var ntattValues = new List<string>();
	    foreach(XmlAttribute_v2 a in attributes)
	    {
	      string attval = null;
	      foreach(Attr att in tag.Attributes) if (att.Name == a.Name) attval= att.Value;
	      if (attval!=null) // found in the xml tag!
	        switch(a.NonTransType)
	        {
	        case AttributeNontranslatebleTypeForTag.NonTransIfNotSpecified:
	          ntattValues.Clear();
	          ntattValues.AddRange(a.NonTransValues);
	          if (!ntattValues.Contains(attval)) return true;
	          break;
	        case AttributeNontranslatebleTypeForTag.NonTransIfSpecified:
	          ntattValues.Clear();
	          ntattValues.AddRange(a.NonTransValues);
	          if (ntattValues.Contains(attval)) return true;
	          break;
	        }
	    }

	    return false;
	  }

    /// <summary>
    /// Inline tags never report these settings, even when they are flagged or their attributes
    /// carry them. Otherwise the tag's own context or comment flag, or that of any attribute, is
    /// enough.
    /// </summary>
    internal bool HasContextOrCommentSettings
	  {
	    get
	    {
	      if(inline==true) return false;
        // context
	      if(isContextID) return true;
        if (isComment) return true;

	      foreach (XmlAttribute_v2 a in attributes)
	        if (a.HasContextOrCommentSettings)
	          return true;
	      return false;
	    }
	  }

    /// <summary>
    /// BreakAfterCloseTag fires for every tag type except OpenTag, and BreakAfterOpenTag for every
    /// type except CloseTag. Types other than these two therefore break under either setting.
    /// </summary>
    public bool BreakSegmentAfterTag(ITag tag)
	  {
	    if (this.breakSegmentAfterTag==SegmentBreakType.none) return false;
	    if (this.breakSegmentAfterTag == SegmentBreakType.BreakAfterAnyTag) return true;
	    if (this.breakSegmentAfterTag == SegmentBreakType.BreakAfterCloseTag && tag.Type!=ITagType.OpenTag) return true;
	    if (this.breakSegmentAfterTag == SegmentBreakType.BreakAfterOpenTag && tag.Type != ITagType.CloseTag) return true;
	    return false;
	  }

    internal int AttributeCount
    {
      get { return attributes.Count; }
    }
  }
}
