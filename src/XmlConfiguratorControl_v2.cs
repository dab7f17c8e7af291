/*
 * Hosts a four-tab Windows Forms editor for an XmlFilterConfiguration_v2. Most handlers write
 * their value straight into config, or into the cached tag and attribute objects it returns.
 * Changes to config's sample file, tag or entity lists come back through three subscribed events,
 * whose handlers sync the list controls by name. Those handlers remove rows that are gone and
 * append new ones, so most add and remove buttons touch only config. LoadDataFromConfiguration
 * pushes config into the controls, and the Checked and SelectedIndex setters fire the same change
 * handlers; so those handlers compare before writing, and the constructors and
 * SetConfigurationWithName clear Dirty after loading. Code page keys and names sit in two parallel
 * lists that line up with the encoding list and combos, with the output combo shifted by one for
 * its leading same-as-original item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RentaZo.DocConverterFramework;
using RentaZo.Common;
using RentaZo.Common.Localizer;
using RentaZo.DocConverters.PlainText;
using System.Text;
using System.IO;

namespace RentaZo.DocConverters.XML
{
	/// <summary>
	/// A vezérlő, ami az XML konfigurációt banzsítózza.
	/// Logikusan jó lenne, ha csak a UI-hoz kapcsolódó rutinjai közötti kapcsolatot tartaná fenn, ehhez képest benne vanak rutinok, amik egyedül csak a konfigurációval kapcsolatosak.
	/// </summary>
	[RentaZoLocalized]
	public class XMLConfiguratorControl_v2 : ConverterConfiguratorControlBase
	{
		#region Member variables
		
		// List the available code pages
		private List<string> codePageKeys = new List<string>();
		/// <summary>
		/// Parallel to codePageKeys: entry i is the display name of key i, and both line up index
		/// for index with listEncodings and comboInputEncoding, while comboOutputEncoding holds the
		/// same entries one position later.
		/// </summary>
		private List<string> codePageNames = new List<string>();

		// Member variables
		XmlFilterConfiguration_v2 config;
		/// <summary>
		/// The tag of the selected lstHandledTags row, fetched from config when the row is loaded;
		/// null when no row is selected.
		/// </summary>
		XmlTag_v2 cachedTag;
		/// <summary>
		/// The attribute of the selected lstAttributes row; set to null when the attribute
		/// selection empties.
		/// </summary>
		XmlAttribute_v2 cachedAtt;

        /// <summary>
        /// Returned by AutomaticSelectedPath; stays null until SetAutomaticSelecetdPath fills it.
        /// </summary>
        private string autopath = null;

		#endregion Member variables

		#region Controls

		/// <summary>
		/// Holds components created with a container, such as toolTip1, so Dispose can release them
		/// together.
		/// </summary>
		private IContainer components;
		private TabControl tabControl;
		private TabPage tpFilePreview;
		private GroupBox groupFiles;
		private Button btnBrowseDtd;
		private Label lblDTD;
		private TextBox textDTD;
		private Button btnRemoveFile;
		private Button btnAddFile;
		private ListBox listFiles;
		private GroupBox groupEncoding;
		private Label lblFilePreview;
		private ComboBox comboPreviewdFile;
		private TextBox textPreview;
		private Label lblSelectEncoding;
		private ListBox listEncodings;
		private TabPage tpGeneral;
		private TextBox txtDtdAssoc;
		private Label lblDtdAssoc;
		private CheckBox cbRestoreCustomEntities;
		private CheckBox cbObserveXmlSpace;
		private CheckBox cbDefNormalizeWS;
		private CheckBox cbImportComments;
		private CheckBox cbLogWarnings;
		private ComboBox comboOutputEncoding;
		private ComboBox comboInputEncoding;
		private Label lbOutputEncoding;
		private Label lblInputEncoding;
		private TabPage tpTagsAttributes;
		private Button btnDeleteAttr;
		private Button btnAddAttr;
		private TextBox txtAttr;
		private Button btnAttrContext;
		private Button btnAttrNonTrans;
		private CheckBox cbAttrFiltered;
		private CheckBox cbAttrRequired;
		private CheckBox cbAttrTranslatable;
		private Label lblAttrSettings;
		private Button btnPopulate;
		private Button btnClearAll;
		private Button btnDeleteTag;
		private Button btnAddTag;
		private TextBox txtTag;
		private Label lblAttributes;
		private ListView lstAttributes;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private CheckBox cbTagContext;
		private ComboBox cmbTagWS;
		private Label label4;
		private CheckBox cbInline;
		private CheckBox cbNonTrans;
		private Label lblTagSettings;
		private Label lblTags;
		private ListView lstHandledTags;
		private ColumnHeader colName;
		private ColumnHeader colInfo;
		private GroupBox groupOccurrences;
		private Label lblInstance;
		private Label lblFile;
		private ComboBox comboFiles;
		private RichTextBox rtbOccurrence;
		private ListBox listItems;
		private HorizontalLine horizontalLine1;
		private TabPage tpEntities;
		private HorizontalLine horizontalLine2;
		private RadioButton radioEntityInline;
		private Label lblEntity;
		private Label label5;
		private RadioButton radioEntityTag;
		private RadioButton radioEntityChar;
		private Label lblSemiColon;
		private Label lblAmpersand;
		private TextBox textEntity;
		private TextBox textCharacter;
		private Label lblUnicodeEquals;
		private TextBox textUnicode;
		private Label lblUnicodePrefix;
		private Button btnRemoveCustom;
		private Button btnAddCustom;
		private Button btnPopulateCustomEntites;
		private ListView listCustomEntities;
		private Label lblCustomEntities;
		private Label lblEntityGroups;
		private CheckBox cbDetectEncoding;
		private ListView listEntityGroupes;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader9;
		private ColumnHeader columnHeader10;
		private CheckBox cbPlaceholder;
		private CheckBox cbTagComment;
		private Button btnAttrComment;
		private GroupBox gbContent;
		private GroupBox gbDTD;
		private GroupBox gbLog;
		private HorizontalLine horizontalLine5;
		private HorizontalLine horizontalLine4;
		private HorizontalLine horizontalLine3;
		private BackgroundWorker bgwReadTagLists;
		private BackgroundWorker bgwReadEntityLists;
		private ToolTip toolTip1;

		#endregion Controls
		
		#region Constructors
		/// <summary>
		/// Konstruktor tervezői célra.
		/// </summary>
		public XMLConfiguratorControl_v2()
		{			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Localized texts are applied after InitializeComponent, so they replace the
			// designer's texts.
			ControlLocalizer.Instance.SetAllTexts(Assembly.GetExecutingAssembly(), this);

			// Tooltip felirat pluszba
			toolTip1.SetToolTip(btnAddTag, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlConfiguratorControl.AddTag"));
			toolTip1.SetToolTip(btnDeleteTag, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlConfiguratorControl.DeleteTag"));
			toolTip1.SetToolTip(btnAddAttr, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlConfiguratorControl.AddAttr"));
			toolTip1.SetToolTip(btnDeleteAttr, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlConfiguratorControl.DeleteAttr"));

			// Initialize the controls
			InitializeWSHandlingCombo();
			// Code page lists are filled before anything reads codePageKeys; config is null in
			// this constructor, so InitializeEventHandlers subscribes nothing and no data is
			// loaded.
			InitializeEncodingList();
			InitializeEventHandlers();
			InitializeEntityGroupTags();
			// With nothing selected and empty text boxes this disables the tag, attribute and
			// entity-type controls; cachedTag is never read because each condition that uses it
			// checks the selection count first.
			UpdateControlStates();

			// Both lists sort through ListSorter, which compares only the name column; the column
			// click handlers flip its SortOrder.
			lstHandledTags.ListViewItemSorter = new ListSorter();
			lstAttributes.ListViewItemSorter = new ListSorter();

			// Reset the dirty flag.
			if (config != null)
				config.Dirty = false;
		}


		/// <summary>
		/// Konstruktor éles célra. A konfigurációs objektum paraméterként megadott példányát szerkeszti.
		/// </summary>
		/// <param name="config">Az objektum, melyet szerkeszteni szeretnénk.</param>
		public XMLConfiguratorControl_v2(XmlFilterConfiguration_v2 config)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			ControlLocalizer.Instance.SetAllTexts(Assembly.GetExecutingAssembly(), this);

			// config must be set before the initializers: InitializeEventHandlers subscribes to
			// its list events and LoadDataFromConfiguration reads from it.
			this.config = config;

			// Set the controls 
			InitializeWSHandlingCombo();
			InitializeEncodingList();
			InitializeEventHandlers();
			InitializeEntityGroupTags();
			UpdateControlStates();
			lstHandledTags.ListViewItemSorter = new ListSorter();
			lstAttributes.ListViewItemSorter = new ListSorter();

			// Loading comes after InitializeEncodingList and InitializeEntityGroupTags because it
			// looks up codePageKeys and casts the entity group items' Tag values.
			LoadDataFromConfiguration();

			// Reset the dirty flag...
			if ( config != null )
				config.Dirty = false;
		}

		#endregion Constructors

		#region Windows Form Designer generated code

		/// <summary>
		/// The container holding the tooltip is released only on an explicit Dispose, not from a
		/// finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-built layout. The page order gives tpTagsAttributes index 2, which
		/// tabControl_SelectedIndexChanged relies on, and the sixteen listEntityGroupes items must
		/// keep the order InitializeEntityGroupTags tags them in. cmbTagWS's items are replaced at
		/// run time, textCharacter takes one character and textUnicode five, and both background
		/// workers have only DoWork handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMLConfiguratorControl_v2));
			ListViewItem listViewItem1 = new ListViewItem(new string[] { "XML Predefined", "sadf", "", "" }, -1);
			ListViewItem listViewItem2 = new ListViewItem("HTML Symbol");
			ListViewItem listViewItem3 = new ListViewItem("HTML Special");
			ListViewItem listViewItem4 = new ListViewItem("HTML Latin 1");
			ListViewItem listViewItem5 = new ListViewItem("ISOAMSA Added Math Symbols: Arrows");
			ListViewItem listViewItem6 = new ListViewItem("ISOAMSB Added Math Symbols: Binary Operators");
			ListViewItem listViewItem7 = new ListViewItem("ISOAMSC Added Math Symbols: Delimiters");
			ListViewItem listViewItem8 = new ListViewItem("ISOAMSN Added Math Symbols: Negated Relations");
			ListViewItem listViewItem9 = new ListViewItem("ISOAMSO Added Math Symbols: Ordinary");
			ListViewItem listViewItem10 = new ListViewItem("ISOAMSR Added Math Symbols: Relations");
			ListViewItem listViewItem11 = new ListViewItem("ISOTECH General Technical");
			ListViewItem listViewItem12 = new ListViewItem("ISOPUB Publishing");
			ListViewItem listViewItem13 = new ListViewItem("ISODIA Diacritical Marcs");
			ListViewItem listViewItem14 = new ListViewItem("ISONUM Numeric and Line Drawing");
			ListViewItem listViewItem15 = new ListViewItem("MMLALIAS MathML Aliases");
			ListViewItem listViewItem16 = new ListViewItem("MMLEXTRA MathML Additions");
			this.tabControl = new TabControl();
			this.tpFilePreview = new TabPage();
			this.groupFiles = new GroupBox();
			this.btnBrowseDtd = new Button();
			this.lblDTD = new Label();
			this.textDTD = new TextBox();
			this.btnRemoveFile = new Button();
			this.btnAddFile = new Button();
			this.listFiles = new ListBox();
			this.groupEncoding = new GroupBox();
			this.lblFilePreview = new Label();
			this.comboPreviewdFile = new ComboBox();
			this.textPreview = new TextBox();
			this.lblSelectEncoding = new Label();
			this.listEncodings = new ListBox();
			this.tpGeneral = new TabPage();
			this.gbLog = new GroupBox();
			this.cbLogWarnings = new CheckBox();
			this.gbContent = new GroupBox();
			this.horizontalLine5 = new HorizontalLine();
			this.horizontalLine4 = new HorizontalLine();
			this.cbRestoreCustomEntities = new CheckBox();
			this.horizontalLine3 = new HorizontalLine();
			this.cbObserveXmlSpace = new CheckBox();
			this.cbImportComments = new CheckBox();
			this.cbDefNormalizeWS = new CheckBox();
			this.cbDetectEncoding = new CheckBox();
			this.lblInputEncoding = new Label();
			this.lbOutputEncoding = new Label();
			this.comboInputEncoding = new ComboBox();
			this.comboOutputEncoding = new ComboBox();
			this.gbDTD = new GroupBox();
			this.lblDtdAssoc = new Label();
			this.txtDtdAssoc = new TextBox();
			this.tpTagsAttributes = new TabPage();
			this.btnAttrComment = new Button();
			this.cbTagComment = new CheckBox();
			this.cbPlaceholder = new CheckBox();
			this.btnDeleteAttr = new Button();
			this.btnAddAttr = new Button();
			this.txtAttr = new TextBox();
			this.btnAttrContext = new Button();
			this.btnAttrNonTrans = new Button();
			this.cbAttrFiltered = new CheckBox();
			this.cbAttrRequired = new CheckBox();
			this.cbAttrTranslatable = new CheckBox();
			this.lblAttrSettings = new Label();
			this.btnPopulate = new Button();
			this.btnClearAll = new Button();
			this.btnDeleteTag = new Button();
			this.btnAddTag = new Button();
			this.txtTag = new TextBox();
			this.lblAttributes = new Label();
			this.lstAttributes = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.cbTagContext = new CheckBox();
			this.cmbTagWS = new ComboBox();
			this.label4 = new Label();
			this.cbInline = new CheckBox();
			this.cbNonTrans = new CheckBox();
			this.lblTagSettings = new Label();
			this.lblTags = new Label();
			this.lstHandledTags = new ListView();
			this.colName = new ColumnHeader();
			this.colInfo = new ColumnHeader();
			this.groupOccurrences = new GroupBox();
			this.lblInstance = new Label();
			this.lblFile = new Label();
			this.comboFiles = new ComboBox();
			this.rtbOccurrence = new RichTextBox();
			this.listItems = new ListBox();
			this.horizontalLine1 = new HorizontalLine();
			this.tpEntities = new TabPage();
			this.listEntityGroupes = new ListView();
			this.horizontalLine2 = new HorizontalLine();
			this.radioEntityInline = new RadioButton();
			this.lblEntity = new Label();
			this.label5 = new Label();
			this.radioEntityTag = new RadioButton();
			this.radioEntityChar = new RadioButton();
			this.lblSemiColon = new Label();
			this.lblAmpersand = new Label();
			this.textEntity = new TextBox();
			this.textCharacter = new TextBox();
			this.lblUnicodeEquals = new Label();
			this.textUnicode = new TextBox();
			this.lblUnicodePrefix = new Label();
			this.btnRemoveCustom = new Button();
			this.btnAddCustom = new Button();
			this.btnPopulateCustomEntites = new Button();
			this.listCustomEntities = new ListView();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.columnHeader9 = new ColumnHeader();
			this.columnHeader10 = new ColumnHeader();
			this.lblCustomEntities = new Label();
			this.lblEntityGroups = new Label();
			this.bgwReadTagLists = new BackgroundWorker();
			this.bgwReadEntityLists = new BackgroundWorker();
			this.toolTip1 = new ToolTip(this.components);
			this.tabControl.SuspendLayout();
			this.tpFilePreview.SuspendLayout();
			this.groupFiles.SuspendLayout();
			this.groupEncoding.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.gbLog.SuspendLayout();
			this.gbContent.SuspendLayout();
			this.gbDTD.SuspendLayout();
			this.tpTagsAttributes.SuspendLayout();
			this.groupOccurrences.SuspendLayout();
			this.tpEntities.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tpFilePreview);
			this.tabControl.Controls.Add(this.tpGeneral);
			this.tabControl.Controls.Add(this.tpTagsAttributes);
			this.tabControl.Controls.Add(this.tpEntities);
			this.tabControl.Location = new Point(5, 5);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(496, 539);
			this.tabControl.TabIndex = 6;
			this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tpFilePreview
			// 
			this.tpFilePreview.Controls.Add(this.groupFiles);
			this.tpFilePreview.Controls.Add(this.groupEncoding);
			this.tpFilePreview.Location = new Point(4, 22);
			this.tpFilePreview.Name = "tpFilePreview";
			this.tpFilePreview.Size = new Size(488, 513);
			this.tpFilePreview.TabIndex = 0;
			this.tpFilePreview.Text = "Encoding and reference files";
			this.tpFilePreview.UseVisualStyleBackColor = true;
			// 
			// groupFiles
			// 
			this.groupFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.groupFiles.Controls.Add(this.btnBrowseDtd);
			this.groupFiles.Controls.Add(this.lblDTD);
			this.groupFiles.Controls.Add(this.textDTD);
			this.groupFiles.Controls.Add(this.btnRemoveFile);
			this.groupFiles.Controls.Add(this.btnAddFile);
			this.groupFiles.Controls.Add(this.listFiles);
			this.groupFiles.Location = new Point(4, 360);
			this.groupFiles.Name = "groupFiles";
			this.groupFiles.Size = new Size(480, 148);
			this.groupFiles.TabIndex = 1;
			this.groupFiles.TabStop = false;
			this.groupFiles.Text = "Reference files and DTD";
			// 
			// btnBrowseDtd
			// 
			this.btnBrowseDtd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnBrowseDtd.Location = new Point(336, 119);
			this.btnBrowseDtd.Name = "btnBrowseDtd";
			this.btnBrowseDtd.Size = new Size(136, 23);
			this.btnBrowseDtd.TabIndex = 6;
			this.btnBrowseDtd.Text = "&Browse...";
			this.btnBrowseDtd.Click += new EventHandler(this.btnBrowseDtd_Click);
			// 
			// lblDTD
			// 
			this.lblDTD.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.lblDTD.Location = new Point(8, 120);
			this.lblDTD.Name = "lblDTD";
			this.lblDTD.Size = new Size(64, 20);
			this.lblDTD.TabIndex = 4;
			this.lblDTD.Text = "&DTD";
			this.lblDTD.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textDTD
			// 
			this.textDTD.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textDTD.Location = new Point(72, 120);
			this.textDTD.Name = "textDTD";
			this.textDTD.ReadOnly = true;
			this.textDTD.Size = new Size(260, 20);
			this.textDTD.TabIndex = 5;
			// 
			// btnRemoveFile
			// 
			this.btnRemoveFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnRemoveFile.Location = new Point(336, 44);
			this.btnRemoveFile.Name = "btnRemoveFile";
			this.btnRemoveFile.Size = new Size(136, 23);
			this.btnRemoveFile.TabIndex = 3;
			this.btnRemoveFile.Text = "&Remove file";
			this.btnRemoveFile.Click += new EventHandler(this.btnRemoveFile_Click);
			// 
			// btnAddFile
			// 
			this.btnAddFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnAddFile.Location = new Point(336, 16);
			this.btnAddFile.Name = "btnAddFile";
			this.btnAddFile.Size = new Size(136, 23);
			this.btnAddFile.TabIndex = 2;
			this.btnAddFile.Text = "&Add file";
			this.btnAddFile.Click += new EventHandler(this.btnAddFile_Click);
			// 
			// listFiles
			// 
			this.listFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listFiles.HorizontalScrollbar = true;
			this.listFiles.Location = new Point(8, 16);
			this.listFiles.Name = "listFiles";
			this.listFiles.SelectionMode = SelectionMode.MultiExtended;
			this.listFiles.Size = new Size(324, 95);
			this.listFiles.TabIndex = 1;
			// 
			// groupEncoding
			// 
			this.groupEncoding.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.groupEncoding.Controls.Add(this.lblFilePreview);
			this.groupEncoding.Controls.Add(this.comboPreviewdFile);
			this.groupEncoding.Controls.Add(this.textPreview);
			this.groupEncoding.Controls.Add(this.lblSelectEncoding);
			this.groupEncoding.Controls.Add(this.listEncodings);
			this.groupEncoding.Location = new Point(4, 4);
			this.groupEncoding.Name = "groupEncoding";
			this.groupEncoding.Size = new Size(480, 348);
			this.groupEncoding.TabIndex = 0;
			this.groupEncoding.TabStop = false;
			this.groupEncoding.Text = "Default encoding";
			// 
			// lblFilePreview
			// 
			this.lblFilePreview.Location = new Point(208, 20);
			this.lblFilePreview.Name = "lblFilePreview";
			this.lblFilePreview.Size = new Size(120, 20);
			this.lblFilePreview.TabIndex = 3;
			this.lblFilePreview.Text = "&Preview";
			// 
			// comboPreviewdFile
			// 
			this.comboPreviewdFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.comboPreviewdFile.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboPreviewdFile.ItemHeight = 13;
			this.comboPreviewdFile.Location = new Point(328, 16);
			this.comboPreviewdFile.Name = "comboPreviewdFile";
			this.comboPreviewdFile.Size = new Size(144, 21);
			this.comboPreviewdFile.TabIndex = 4;
			this.comboPreviewdFile.SelectedIndexChanged += new EventHandler(this.comboPreviewdFile_SelectedIndexChanged);
			// 
			// textPreview
			// 
			this.textPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textPreview.BackColor = SystemColors.Window;
			this.textPreview.Location = new Point(206, 40);
			this.textPreview.Multiline = true;
			this.textPreview.Name = "textPreview";
			this.textPreview.ReadOnly = true;
			this.textPreview.ScrollBars = ScrollBars.Vertical;
			this.textPreview.Size = new Size(266, 304);
			this.textPreview.TabIndex = 5;
			// 
			// lblSelectEncoding
			// 
			this.lblSelectEncoding.Location = new Point(8, 20);
			this.lblSelectEncoding.Name = "lblSelectEncoding";
			this.lblSelectEncoding.Size = new Size(192, 20);
			this.lblSelectEncoding.TabIndex = 1;
			this.lblSelectEncoding.Text = "Select default &encoding";
			// 
			// listEncodings
			// 
			this.listEncodings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.listEncodings.Location = new Point(8, 40);
			this.listEncodings.Name = "listEncodings";
			this.listEncodings.Size = new Size(192, 303);
			this.listEncodings.TabIndex = 2;
			this.listEncodings.SelectedIndexChanged += new EventHandler(this.listEncodings_SelectedIndexChanged);
			// 
			// tpGeneral
			// 
			this.tpGeneral.Controls.Add(this.gbLog);
			this.tpGeneral.Controls.Add(this.gbContent);
			this.tpGeneral.Controls.Add(this.gbDTD);
			this.tpGeneral.Location = new Point(4, 22);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Padding = new Padding(3);
			this.tpGeneral.Size = new Size(488, 513);
			this.tpGeneral.TabIndex = 3;
			this.tpGeneral.Text = "General";
			this.tpGeneral.UseVisualStyleBackColor = true;
			// 
			// gbLog
			// 
			this.gbLog.Controls.Add(this.cbLogWarnings);
			this.gbLog.Location = new Point(4, 284);
			this.gbLog.Name = "gbLog";
			this.gbLog.Size = new Size(476, 44);
			this.gbLog.TabIndex = 2;
			this.gbLog.TabStop = false;
			this.gbLog.Text = "Import log";
			// 
			// cbLogWarnings
			// 
			this.cbLogWarnings.Location = new Point(8, 20);
			this.cbLogWarnings.Name = "cbLogWarnings";
			this.cbLogWarnings.Size = new Size(464, 20);
			this.cbLogWarnings.TabIndex = 0;
			this.cbLogWarnings.Text = "Log warnings during import";
			this.cbLogWarnings.UseVisualStyleBackColor = true;
			this.cbLogWarnings.CheckedChanged += new EventHandler(this.cbLogWarnings_CheckedChanged);
			// 
			// gbContent
			// 
			this.gbContent.Controls.Add(this.horizontalLine5);
			this.gbContent.Controls.Add(this.horizontalLine4);
			this.gbContent.Controls.Add(this.cbRestoreCustomEntities);
			this.gbContent.Controls.Add(this.horizontalLine3);
			this.gbContent.Controls.Add(this.cbObserveXmlSpace);
			this.gbContent.Controls.Add(this.cbImportComments);
			this.gbContent.Controls.Add(this.cbDefNormalizeWS);
			this.gbContent.Controls.Add(this.cbDetectEncoding);
			this.gbContent.Controls.Add(this.lblInputEncoding);
			this.gbContent.Controls.Add(this.lbOutputEncoding);
			this.gbContent.Controls.Add(this.comboInputEncoding);
			this.gbContent.Controls.Add(this.comboOutputEncoding);
			this.gbContent.Location = new Point(4, 56);
			this.gbContent.Name = "gbContent";
			this.gbContent.Size = new Size(476, 220);
			this.gbContent.TabIndex = 1;
			this.gbContent.TabStop = false;
			this.gbContent.Text = "Content";
			// 
			// horizontalLine5
			// 
			this.horizontalLine5.Location = new Point(8, 184);
			this.horizontalLine5.Name = "horizontalLine5";
			this.horizontalLine5.Size = new Size(460, 8);
			this.horizontalLine5.TabIndex = 10;
			this.horizontalLine5.TabStop = false;
			// 
			// horizontalLine4
			// 
			this.horizontalLine4.Location = new Point(8, 120);
			this.horizontalLine4.Name = "horizontalLine4";
			this.horizontalLine4.Size = new Size(460, 8);
			this.horizontalLine4.TabIndex = 7;
			this.horizontalLine4.TabStop = false;
			// 
			// cbRestoreCustomEntities
			// 
			this.cbRestoreCustomEntities.Location = new Point(8, 196);
			this.cbRestoreCustomEntities.Name = "cbRestoreCustomEntities";
			this.cbRestoreCustomEntities.Size = new Size(464, 20);
			this.cbRestoreCustomEntities.TabIndex = 11;
			this.cbRestoreCustomEntities.Text = "Restore custom entities in export";
			this.cbRestoreCustomEntities.UseVisualStyleBackColor = true;
			this.cbRestoreCustomEntities.CheckedChanged += new EventHandler(this.cbRestoreCustomEntities_CheckedChanged);
			// 
			// horizontalLine3
			// 
			this.horizontalLine3.Location = new Point(8, 44);
			this.horizontalLine3.Name = "horizontalLine3";
			this.horizontalLine3.Size = new Size(460, 8);
			this.horizontalLine3.TabIndex = 1;
			this.horizontalLine3.TabStop = false;
			// 
			// cbObserveXmlSpace
			// 
			this.cbObserveXmlSpace.Checked = true;
			this.cbObserveXmlSpace.CheckState = CheckState.Checked;
			this.cbObserveXmlSpace.Location = new Point(8, 158);
			this.cbObserveXmlSpace.Name = "cbObserveXmlSpace";
			this.cbObserveXmlSpace.Size = new Size(464, 20);
			this.cbObserveXmlSpace.TabIndex = 9;
			this.cbObserveXmlSpace.Text = "Observe xml:space attribute in file";
			this.cbObserveXmlSpace.UseVisualStyleBackColor = true;
			this.cbObserveXmlSpace.CheckedChanged += new EventHandler(this.cbObserveXmlSpace_CheckedChanged);
			// 
			// cbImportComments
			// 
			this.cbImportComments.Location = new Point(8, 20);
			this.cbImportComments.Name = "cbImportComments";
			this.cbImportComments.Size = new Size(464, 20);
			this.cbImportComments.TabIndex = 0;
			this.cbImportComments.Text = "Import XML comments";
			this.cbImportComments.UseVisualStyleBackColor = true;
			this.cbImportComments.CheckedChanged += new EventHandler(this.cbImportComments_CheckedChanged);
			// 
			// cbDefNormalizeWS
			// 
			this.cbDefNormalizeWS.Checked = true;
			this.cbDefNormalizeWS.CheckState = CheckState.Checked;
			this.cbDefNormalizeWS.Location = new Point(8, 132);
			this.cbDefNormalizeWS.Name = "cbDefNormalizeWS";
			this.cbDefNormalizeWS.Size = new Size(464, 20);
			this.cbDefNormalizeWS.TabIndex = 8;
			this.cbDefNormalizeWS.Text = "Normalize whitespace by default";
			this.cbDefNormalizeWS.UseVisualStyleBackColor = true;
			this.cbDefNormalizeWS.CheckedChanged += new EventHandler(this.cbDefNormalizeWS_CheckedChanged);
			// 
			// cbDetectEncoding
			// 
			this.cbDetectEncoding.Checked = true;
			this.cbDetectEncoding.CheckState = CheckState.Checked;
			this.cbDetectEncoding.Location = new Point(8, 52);
			this.cbDetectEncoding.Name = "cbDetectEncoding";
			this.cbDetectEncoding.Size = new Size(464, 20);
			this.cbDetectEncoding.TabIndex = 2;
			this.cbDetectEncoding.Text = "Detect encoding if possible";
			this.cbDetectEncoding.UseVisualStyleBackColor = true;
			this.cbDetectEncoding.CheckedChanged += new EventHandler(this.cbDetectEncoding_CheckedChanged);
			// 
			// lblInputEncoding
			// 
			this.lblInputEncoding.Location = new Point(8, 76);
			this.lblInputEncoding.Name = "lblInputEncoding";
			this.lblInputEncoding.Size = new Size(244, 20);
			this.lblInputEncoding.TabIndex = 3;
			this.lblInputEncoding.Text = "Input encoding if not detected";
			// 
			// lbOutputEncoding
			// 
			this.lbOutputEncoding.Location = new Point(8, 99);
			this.lbOutputEncoding.Name = "lbOutputEncoding";
			this.lbOutputEncoding.Size = new Size(244, 20);
			this.lbOutputEncoding.TabIndex = 5;
			this.lbOutputEncoding.Text = "Output encoding";
			// 
			// comboInputEncoding
			// 
			this.comboInputEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboInputEncoding.FormattingEnabled = true;
			this.comboInputEncoding.Location = new Point(252, 72);
			this.comboInputEncoding.Name = "comboInputEncoding";
			this.comboInputEncoding.Size = new Size(216, 21);
			this.comboInputEncoding.TabIndex = 4;
			this.comboInputEncoding.SelectedIndexChanged += new EventHandler(this.comboInputEncoding_SelectedIndexChanged);
			// 
			// comboOutputEncoding
			// 
			this.comboOutputEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboOutputEncoding.FormattingEnabled = true;
			this.comboOutputEncoding.Location = new Point(252, 96);
			this.comboOutputEncoding.Name = "comboOutputEncoding";
			this.comboOutputEncoding.Size = new Size(216, 21);
			this.comboOutputEncoding.TabIndex = 6;
			this.comboOutputEncoding.SelectedIndexChanged += new EventHandler(this.comboOutputEncoding_SelectedIndexChanged);
			// 
			// gbDTD
			// 
			this.gbDTD.Controls.Add(this.lblDtdAssoc);
			this.gbDTD.Controls.Add(this.txtDtdAssoc);
			this.gbDTD.Location = new Point(4, 4);
			this.gbDTD.Name = "gbDTD";
			this.gbDTD.Size = new Size(476, 44);
			this.gbDTD.TabIndex = 0;
			this.gbDTD.TabStop = false;
			this.gbDTD.Text = "Associated DTD";
			// 
			// lblDtdAssoc
			// 
			this.lblDtdAssoc.Location = new Point(8, 20);
			this.lblDtdAssoc.Name = "lblDtdAssoc";
			this.lblDtdAssoc.Size = new Size(126, 17);
			this.lblDtdAssoc.TabIndex = 0;
			this.lblDtdAssoc.Text = "DTD name";
			// 
			// txtDtdAssoc
			// 
			this.txtDtdAssoc.Location = new Point(136, 16);
			this.txtDtdAssoc.Name = "txtDtdAssoc";
			this.txtDtdAssoc.Size = new Size(332, 20);
			this.txtDtdAssoc.TabIndex = 1;
			this.txtDtdAssoc.TextChanged += new EventHandler(this.txtDtdAssoc_TextChanged);
			// 
			// tpTagsAttributes
			// 
			this.tpTagsAttributes.Controls.Add(this.btnAttrComment);
			this.tpTagsAttributes.Controls.Add(this.cbTagComment);
			this.tpTagsAttributes.Controls.Add(this.cbPlaceholder);
			this.tpTagsAttributes.Controls.Add(this.btnDeleteAttr);
			this.tpTagsAttributes.Controls.Add(this.btnAddAttr);
			this.tpTagsAttributes.Controls.Add(this.txtAttr);
			this.tpTagsAttributes.Controls.Add(this.btnAttrContext);
			this.tpTagsAttributes.Controls.Add(this.btnAttrNonTrans);
			this.tpTagsAttributes.Controls.Add(this.cbAttrFiltered);
			this.tpTagsAttributes.Controls.Add(this.cbAttrRequired);
			this.tpTagsAttributes.Controls.Add(this.cbAttrTranslatable);
			this.tpTagsAttributes.Controls.Add(this.lblAttrSettings);
			this.tpTagsAttributes.Controls.Add(this.btnPopulate);
			this.tpTagsAttributes.Controls.Add(this.btnClearAll);
			this.tpTagsAttributes.Controls.Add(this.btnDeleteTag);
			this.tpTagsAttributes.Controls.Add(this.btnAddTag);
			this.tpTagsAttributes.Controls.Add(this.txtTag);
			this.tpTagsAttributes.Controls.Add(this.lblAttributes);
			this.tpTagsAttributes.Controls.Add(this.lstAttributes);
			this.tpTagsAttributes.Controls.Add(this.cbTagContext);
			this.tpTagsAttributes.Controls.Add(this.cmbTagWS);
			this.tpTagsAttributes.Controls.Add(this.label4);
			this.tpTagsAttributes.Controls.Add(this.cbInline);
			this.tpTagsAttributes.Controls.Add(this.cbNonTrans);
			this.tpTagsAttributes.Controls.Add(this.lblTagSettings);
			this.tpTagsAttributes.Controls.Add(this.lblTags);
			this.tpTagsAttributes.Controls.Add(this.lstHandledTags);
			this.tpTagsAttributes.Controls.Add(this.groupOccurrences);
			this.tpTagsAttributes.Controls.Add(this.horizontalLine1);
			this.tpTagsAttributes.Location = new Point(4, 22);
			this.tpTagsAttributes.Name = "tpTagsAttributes";
			this.tpTagsAttributes.Size = new Size(488, 513);
			this.tpTagsAttributes.TabIndex = 1;
			this.tpTagsAttributes.Text = "Tags and attributes";
			this.tpTagsAttributes.UseVisualStyleBackColor = true;
			// 
			// btnAttrComment
			// 
			this.btnAttrComment.Location = new Point(384, 357);
			this.btnAttrComment.Name = "btnAttrComment";
			this.btnAttrComment.Size = new Size(100, 23);
			this.btnAttrComment.TabIndex = 24;
			this.btnAttrComment.Text = "Comment...";
			this.btnAttrComment.UseVisualStyleBackColor = true;
			this.btnAttrComment.Click += new EventHandler(this.btnAtrComment_Click);
			// 
			// cbTagComment
			// 
			this.cbTagComment.CheckAlign = ContentAlignment.TopLeft;
			this.cbTagComment.Location = new Point(288, 160);
			this.cbTagComment.Name = "cbTagComment";
			this.cbTagComment.Size = new Size(196, 32);
			this.cbTagComment.TabIndex = 9;
			this.cbTagComment.Text = "Tag content is comment for siblings";
			this.cbTagComment.TextAlign = ContentAlignment.TopLeft;
			this.cbTagComment.UseVisualStyleBackColor = true;
			this.cbTagComment.CheckedChanged += new EventHandler(this.cbTagComment_CheckedChanged);
			// 
			// cbPlaceholder
			// 
			this.cbPlaceholder.Location = new Point(288, 64);
			this.cbPlaceholder.Name = "cbPlaceholder";
			this.cbPlaceholder.Size = new Size(196, 20);
			this.cbPlaceholder.TabIndex = 5;
			this.cbPlaceholder.Text = "Placeholder";
			this.cbPlaceholder.UseVisualStyleBackColor = true;
			this.cbPlaceholder.CheckedChanged += new EventHandler(this.cbPlaceholder_CheckedChanged);
			// 
			// btnDeleteAttr
			// 
			this.btnDeleteAttr.Image = ((Image)(resources.GetObject("btnDeleteAttr.Image")));
			this.btnDeleteAttr.Location = new Point(260, 360);
			this.btnDeleteAttr.Name = "btnDeleteAttr";
			this.btnDeleteAttr.Size = new Size(20, 20);
			this.btnDeleteAttr.TabIndex = 27;
			this.btnDeleteAttr.UseVisualStyleBackColor = true;
			this.btnDeleteAttr.Click += new EventHandler(this.btnDeleteAttr_Click);
			// 
			// btnAddAttr
			// 
			this.btnAddAttr.Image = ((Image)(resources.GetObject("btnAddAttr.Image")));
			this.btnAddAttr.Location = new Point(240, 360);
			this.btnAddAttr.Name = "btnAddAttr";
			this.btnAddAttr.Size = new Size(20, 20);
			this.btnAddAttr.TabIndex = 26;
			this.btnAddAttr.UseVisualStyleBackColor = true;
			this.btnAddAttr.Click += new EventHandler(this.btnAddAttr_Click);
			// 
			// txtAttr
			// 
			this.txtAttr.Location = new Point(4, 360);
			this.txtAttr.Name = "txtAttr";
			this.txtAttr.Size = new Size(236, 20);
			this.txtAttr.TabIndex = 25;
			this.txtAttr.TextChanged += new EventHandler(this.txtAttr_TextChanged);
			this.txtAttr.KeyPress += new KeyPressEventHandler(this.txtAttr_KeyPress);
			// 
			// btnAttrContext
			// 
			this.btnAttrContext.Location = new Point(284, 357);
			this.btnAttrContext.Name = "btnAttrContext";
			this.btnAttrContext.Size = new Size(100, 23);
			this.btnAttrContext.TabIndex = 23;
			this.btnAttrContext.Text = "Context...";
			this.btnAttrContext.UseVisualStyleBackColor = true;
			this.btnAttrContext.Click += new EventHandler(this.btnAttrContext_Click);
			// 
			// btnAttrNonTrans
			// 
			this.btnAttrNonTrans.Location = new Point(284, 332);
			this.btnAttrNonTrans.Name = "btnAttrNonTrans";
			this.btnAttrNonTrans.Size = new Size(200, 23);
			this.btnAttrNonTrans.TabIndex = 22;
			this.btnAttrNonTrans.Text = "Non-translation...";
			this.btnAttrNonTrans.UseVisualStyleBackColor = true;
			this.btnAttrNonTrans.Click += new EventHandler(this.btnAttrNonTrans_Click);
			// 
			// cbAttrFiltered
			// 
			this.cbAttrFiltered.Location = new Point(288, 304);
			this.cbAttrFiltered.Name = "cbAttrFiltered";
			this.cbAttrFiltered.Size = new Size(196, 20);
			this.cbAttrFiltered.TabIndex = 21;
			this.cbAttrFiltered.Text = "Filtered";
			this.cbAttrFiltered.UseVisualStyleBackColor = true;
			this.cbAttrFiltered.CheckedChanged += new EventHandler(this.cbAttrFiltered_CheckedChanged);
			// 
			// cbAttrRequired
			// 
			this.cbAttrRequired.Location = new Point(288, 284);
			this.cbAttrRequired.Name = "cbAttrRequired";
			this.cbAttrRequired.Size = new Size(196, 20);
			this.cbAttrRequired.TabIndex = 20;
			this.cbAttrRequired.Text = "Required";
			this.cbAttrRequired.UseVisualStyleBackColor = true;
			this.cbAttrRequired.CheckedChanged += new EventHandler(this.cbAttrRequired_CheckedChanged);
			// 
			// cbAttrTranslatable
			// 
			this.cbAttrTranslatable.Location = new Point(288, 264);
			this.cbAttrTranslatable.Name = "cbAttrTranslatable";
			this.cbAttrTranslatable.Size = new Size(196, 20);
			this.cbAttrTranslatable.TabIndex = 19;
			this.cbAttrTranslatable.Text = "Translatable";
			this.cbAttrTranslatable.UseVisualStyleBackColor = true;
			this.cbAttrTranslatable.CheckedChanged += new EventHandler(this.cbAttrTranslatable_CheckedChanged);
			// 
			// lblAttrSettings
			// 
			this.lblAttrSettings.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lblAttrSettings.Location = new Point(284, 244);
			this.lblAttrSettings.Name = "lblAttrSettings";
			this.lblAttrSettings.Size = new Size(200, 16);
			this.lblAttrSettings.TabIndex = 18;
			this.lblAttrSettings.Text = "Attribute settings";
			// 
			// btnPopulate
			// 
			this.btnPopulate.Location = new Point(386, 192);
			this.btnPopulate.Name = "btnPopulate";
			this.btnPopulate.Size = new Size(98, 36);
			this.btnPopulate.TabIndex = 14;
			this.btnPopulate.Text = "Populate";
			this.btnPopulate.UseVisualStyleBackColor = true;
			this.btnPopulate.Click += new EventHandler(this.btnPopulate_Click);
			// 
			// btnClearAll
			// 
			this.btnClearAll.Location = new Point(284, 192);
			this.btnClearAll.Name = "btnClearAll";
			this.btnClearAll.Size = new Size(98, 36);
			this.btnClearAll.TabIndex = 13;
			this.btnClearAll.Text = "Clear list";
			this.btnClearAll.UseVisualStyleBackColor = true;
			this.btnClearAll.Click += new EventHandler(this.btnClearAll_Click);
			// 
			// btnDeleteTag
			// 
			this.btnDeleteTag.Image = ((Image)(resources.GetObject("btnDeleteTag.Image")));
			this.btnDeleteTag.Location = new Point(260, 208);
			this.btnDeleteTag.Name = "btnDeleteTag";
			this.btnDeleteTag.Size = new Size(20, 20);
			this.btnDeleteTag.TabIndex = 12;
			this.btnDeleteTag.UseVisualStyleBackColor = true;
			this.btnDeleteTag.Click += new EventHandler(this.btnDeleteTag_Click);
			// 
			// btnAddTag
			// 
			this.btnAddTag.Image = ((Image)(resources.GetObject("btnAddTag.Image")));
			this.btnAddTag.Location = new Point(240, 208);
			this.btnAddTag.Name = "btnAddTag";
			this.btnAddTag.Size = new Size(20, 20);
			this.btnAddTag.TabIndex = 11;
			this.btnAddTag.UseVisualStyleBackColor = true;
			this.btnAddTag.Click += new EventHandler(this.btnAddTag_Click);
			// 
			// txtTag
			// 
			this.txtTag.Location = new Point(4, 208);
			this.txtTag.Name = "txtTag";
			this.txtTag.Size = new Size(236, 20);
			this.txtTag.TabIndex = 10;
			this.txtTag.TextChanged += new EventHandler(this.txtTag_TextChanged);
			this.txtTag.KeyPress += new KeyPressEventHandler(this.txtTag_KeyPress);
			// 
			// lblAttributes
			// 
			this.lblAttributes.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lblAttributes.Location = new Point(4, 244);
			this.lblAttributes.Name = "lblAttributes";
			this.lblAttributes.Size = new Size(276, 16);
			this.lblAttributes.TabIndex = 16;
			this.lblAttributes.Text = "Tag attributes";
			// 
			// lstAttributes
			// 
			this.lstAttributes.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2});
			this.lstAttributes.FullRowSelect = true;
			this.lstAttributes.HideSelection = false;
			this.lstAttributes.Location = new Point(4, 260);
			this.lstAttributes.MultiSelect = false;
			this.lstAttributes.Name = "lstAttributes";
			this.lstAttributes.Size = new Size(276, 96);
			this.lstAttributes.TabIndex = 17;
			this.lstAttributes.UseCompatibleStateImageBehavior = false;
			this.lstAttributes.View = View.Details;
			this.lstAttributes.SelectedIndexChanged += new EventHandler(this.lstAttributes_SelectedIndexChanged);
			this.lstAttributes.ColumnClick += new ColumnClickEventHandler(this.lstAttributes_ColumnClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 133;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Info";
			this.columnHeader2.Width = 121;
			// 
			// cbTagContext
			// 
			this.cbTagContext.CheckAlign = ContentAlignment.TopLeft;
			this.cbTagContext.Location = new Point(288, 128);
			this.cbTagContext.Name = "cbTagContext";
			this.cbTagContext.Size = new Size(196, 32);
			this.cbTagContext.TabIndex = 8;
			this.cbTagContext.Text = "Tag content is context ID for siblings";
			this.cbTagContext.TextAlign = ContentAlignment.TopLeft;
			this.cbTagContext.UseVisualStyleBackColor = true;
			this.cbTagContext.CheckedChanged += new EventHandler(this.cbTagContext_CheckedChanged);
			// 
			// cmbTagWS
			// 
			this.cmbTagWS.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbTagWS.FormattingEnabled = true;
			this.cmbTagWS.Items.AddRange(new object[] {
				"Inherit",
				"Preserve",
				"Normalize"});
			this.cmbTagWS.Location = new Point(288, 104);
			this.cmbTagWS.MaxDropDownItems = 3;
			this.cmbTagWS.Name = "cmbTagWS";
			this.cmbTagWS.Size = new Size(88, 21);
			this.cmbTagWS.TabIndex = 7;
			this.cmbTagWS.SelectedIndexChanged += new EventHandler(this.cmbTagWS_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Location = new Point(288, 88);
			this.label4.Name = "label4";
			this.label4.Size = new Size(196, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Whitespace handling:";
			// 
			// cbInline
			// 
			this.cbInline.Location = new Point(288, 24);
			this.cbInline.Name = "cbInline";
			this.cbInline.Size = new Size(196, 20);
			this.cbInline.TabIndex = 3;
			this.cbInline.Text = "Inline";
			this.cbInline.UseVisualStyleBackColor = true;
			this.cbInline.CheckedChanged += new EventHandler(this.cbInline_CheckedChanged);
			// 
			// cbNonTrans
			// 
			this.cbNonTrans.Location = new Point(288, 44);
			this.cbNonTrans.Name = "cbNonTrans";
			this.cbNonTrans.Size = new Size(196, 20);
			this.cbNonTrans.TabIndex = 4;
			this.cbNonTrans.Text = "Not translated";
			this.cbNonTrans.UseVisualStyleBackColor = true;
			this.cbNonTrans.CheckedChanged += new EventHandler(this.cbNonTrans_CheckedChanged);
			// 
			// lblTagSettings
			// 
			this.lblTagSettings.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lblTagSettings.Location = new Point(284, 4);
			this.lblTagSettings.Name = "lblTagSettings";
			this.lblTagSettings.Size = new Size(200, 16);
			this.lblTagSettings.TabIndex = 2;
			this.lblTagSettings.Text = "Tag settings";
			// 
			// lblTags
			// 
			this.lblTags.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lblTags.Location = new Point(4, 4);
			this.lblTags.Name = "lblTags";
			this.lblTags.Size = new Size(276, 16);
			this.lblTags.TabIndex = 0;
			this.lblTags.Text = "Handled tags";
			// 
			// lstHandledTags
			// 
			this.lstHandledTags.Columns.AddRange(new ColumnHeader[] {
				this.colName,
				this.colInfo});
			this.lstHandledTags.FullRowSelect = true;
			this.lstHandledTags.HideSelection = false;
			this.lstHandledTags.Location = new Point(4, 20);
			this.lstHandledTags.MultiSelect = false;
			this.lstHandledTags.Name = "lstHandledTags";
			this.lstHandledTags.Size = new Size(276, 184);
			this.lstHandledTags.TabIndex = 1;
			this.lstHandledTags.UseCompatibleStateImageBehavior = false;
			this.lstHandledTags.View = View.Details;
			this.lstHandledTags.SelectedIndexChanged += new EventHandler(this.lstHandledTags_SelectedIndexChanged);
			this.lstHandledTags.ColumnClick += new ColumnClickEventHandler(this.lstHandledTags_ColumnClick);
			// 
			// colName
			// 
			this.colName.Text = "Name";
			this.colName.Width = 133;
			// 
			// colInfo
			// 
			this.colInfo.Text = "Info";
			this.colInfo.Width = 121;
			// 
			// groupOccurrences
			// 
			this.groupOccurrences.Controls.Add(this.lblInstance);
			this.groupOccurrences.Controls.Add(this.lblFile);
			this.groupOccurrences.Controls.Add(this.comboFiles);
			this.groupOccurrences.Controls.Add(this.rtbOccurrence);
			this.groupOccurrences.Controls.Add(this.listItems);
			this.groupOccurrences.Location = new Point(4, 384);
			this.groupOccurrences.Name = "groupOccurrences";
			this.groupOccurrences.Size = new Size(480, 128);
			this.groupOccurrences.TabIndex = 28;
			this.groupOccurrences.TabStop = false;
			this.groupOccurrences.Text = "Occurrences";
			// 
			// lblInstance
			// 
			this.lblInstance.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.lblInstance.Location = new Point(412, 12);
			this.lblInstance.Name = "lblInstance";
			this.lblInstance.Size = new Size(64, 30);
			this.lblInstance.TabIndex = 3;
			this.lblInstance.Text = "I&nstance";
			this.lblInstance.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblFile
			// 
			this.lblFile.Location = new Point(8, 20);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new Size(72, 20);
			this.lblFile.TabIndex = 0;
			this.lblFile.Text = "Fi&le";
			this.lblFile.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// comboFiles
			// 
			this.comboFiles.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.comboFiles.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboFiles.Location = new Point(80, 20);
			this.comboFiles.Name = "comboFiles";
			this.comboFiles.Size = new Size(328, 21);
			this.comboFiles.TabIndex = 1;
			this.comboFiles.SelectedIndexChanged += new EventHandler(this.comboFiles_SelectedIndexChanged);
			// 
			// rtbOccurrence
			// 
			this.rtbOccurrence.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.rtbOccurrence.BackColor = SystemColors.Window;
			this.rtbOccurrence.Location = new Point(4, 44);
			this.rtbOccurrence.Name = "rtbOccurrence";
			this.rtbOccurrence.ReadOnly = true;
			this.rtbOccurrence.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
			this.rtbOccurrence.Size = new Size(404, 80);
			this.rtbOccurrence.TabIndex = 2;
			this.rtbOccurrence.Text = "";
			// 
			// listItems
			// 
			this.listItems.Location = new Point(412, 42);
			this.listItems.Name = "listItems";
			this.listItems.Size = new Size(64, 82);
			this.listItems.TabIndex = 4;
			this.listItems.SelectedIndexChanged += new EventHandler(this.listItems_SelectedIndexChanged);
			// 
			// horizontalLine1
			// 
			this.horizontalLine1.Location = new Point(4, 232);
			this.horizontalLine1.Name = "horizontalLine1";
			this.horizontalLine1.Size = new Size(480, 8);
			this.horizontalLine1.TabIndex = 15;
			this.horizontalLine1.TabStop = false;
			// 
			// tpEntities
			// 
			this.tpEntities.Controls.Add(this.listEntityGroupes);
			this.tpEntities.Controls.Add(this.horizontalLine2);
			this.tpEntities.Controls.Add(this.radioEntityInline);
			this.tpEntities.Controls.Add(this.lblEntity);
			this.tpEntities.Controls.Add(this.label5);
			this.tpEntities.Controls.Add(this.radioEntityTag);
			this.tpEntities.Controls.Add(this.radioEntityChar);
			this.tpEntities.Controls.Add(this.lblSemiColon);
			this.tpEntities.Controls.Add(this.lblAmpersand);
			this.tpEntities.Controls.Add(this.textEntity);
			this.tpEntities.Controls.Add(this.textCharacter);
			this.tpEntities.Controls.Add(this.lblUnicodeEquals);
			this.tpEntities.Controls.Add(this.textUnicode);
			this.tpEntities.Controls.Add(this.lblUnicodePrefix);
			this.tpEntities.Controls.Add(this.btnRemoveCustom);
			this.tpEntities.Controls.Add(this.btnAddCustom);
			this.tpEntities.Controls.Add(this.btnPopulateCustomEntites);
			this.tpEntities.Controls.Add(this.listCustomEntities);
			this.tpEntities.Controls.Add(this.lblCustomEntities);
			this.tpEntities.Controls.Add(this.lblEntityGroups);
			this.tpEntities.Location = new Point(4, 22);
			this.tpEntities.Name = "tpEntities";
			this.tpEntities.Size = new Size(488, 513);
			this.tpEntities.TabIndex = 2;
			this.tpEntities.Text = "Entities";
			this.tpEntities.UseVisualStyleBackColor = true;
			// 
			// listEntityGroupes
			// 
			this.listEntityGroupes.Alignment = ListViewAlignment.Left;
			this.listEntityGroupes.CheckBoxes = true;
			this.listEntityGroupes.FullRowSelect = true;
			listViewItem1.StateImageIndex = 0;
			listViewItem2.StateImageIndex = 0;
			listViewItem3.StateImageIndex = 0;
			listViewItem4.StateImageIndex = 0;
			listViewItem5.StateImageIndex = 0;
			listViewItem6.StateImageIndex = 0;
			listViewItem7.StateImageIndex = 0;
			listViewItem8.StateImageIndex = 0;
			listViewItem9.StateImageIndex = 0;
			listViewItem10.StateImageIndex = 0;
			listViewItem11.StateImageIndex = 0;
			listViewItem12.StateImageIndex = 0;
			listViewItem13.StateImageIndex = 0;
			listViewItem14.StateImageIndex = 0;
			listViewItem15.StateImageIndex = 0;
			listViewItem16.StateImageIndex = 0;
			this.listEntityGroupes.Items.AddRange(new ListViewItem[] {
				listViewItem1,
				listViewItem2,
				listViewItem3,
				listViewItem4,
				listViewItem5,
				listViewItem6,
				listViewItem7,
				listViewItem8,
				listViewItem9,
				listViewItem10,
				listViewItem11,
				listViewItem12,
				listViewItem13,
				listViewItem14,
				listViewItem15,
				listViewItem16});
			this.listEntityGroupes.Location = new Point(6, 31);
			this.listEntityGroupes.MultiSelect = false;
			this.listEntityGroupes.Name = "listEntityGroupes";
			this.listEntityGroupes.Size = new Size(476, 217);
			this.listEntityGroupes.TabIndex = 1;
			this.listEntityGroupes.UseCompatibleStateImageBehavior = false;
			this.listEntityGroupes.View = View.List;
			this.listEntityGroupes.SelectedIndexChanged += new EventHandler(this.listEntityGroupes_SelectedIndexChanged);
			this.listEntityGroupes.ItemCheck += new ItemCheckEventHandler(this.listEntityGroupes_ItemCheck);
			// 
			// horizontalLine2
			// 
			this.horizontalLine2.Location = new Point(4, 256);
			this.horizontalLine2.Name = "horizontalLine2";
			this.horizontalLine2.Size = new Size(480, 12);
			this.horizontalLine2.TabIndex = 2;
			this.horizontalLine2.TabStop = false;
			// 
			// radioEntityInline
			// 
			this.radioEntityInline.Location = new Point(270, 399);
			this.radioEntityInline.Name = "radioEntityInline";
			this.radioEntityInline.Size = new Size(216, 21);
			this.radioEntityInline.TabIndex = 17;
			this.radioEntityInline.Text = "Inline tag <mq:ch>";
			this.radioEntityInline.CheckedChanged += new EventHandler(this.radioEntityInline_CheckedChanged);
			// 
			// lblEntity
			// 
			this.lblEntity.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.lblEntity.Location = new Point(270, 299);
			this.lblEntity.Name = "lblEntity";
			this.lblEntity.Size = new Size(84, 20);
			this.lblEntity.TabIndex = 6;
			this.lblEntity.Text = "Entity";
			this.lblEntity.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.label5.Location = new Point(270, 275);
			this.label5.Name = "label5";
			this.label5.Size = new Size(212, 20);
			this.label5.TabIndex = 5;
			this.label5.Text = "Entity behavior";
			this.label5.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// radioEntityTag
			// 
			this.radioEntityTag.Location = new Point(270, 371);
			this.radioEntityTag.Name = "radioEntityTag";
			this.radioEntityTag.Size = new Size(216, 21);
			this.radioEntityTag.TabIndex = 16;
			this.radioEntityTag.Text = "RentaZo tag";
			this.radioEntityTag.CheckedChanged += new EventHandler(this.radioEntityTag_CheckedChanged);
			// 
			// radioEntityChar
			// 
			this.radioEntityChar.Checked = true;
			this.radioEntityChar.Location = new Point(270, 323);
			this.radioEntityChar.Name = "radioEntityChar";
			this.radioEntityChar.Size = new Size(216, 20);
			this.radioEntityChar.TabIndex = 11;
			this.radioEntityChar.TabStop = true;
			this.radioEntityChar.Text = "Character";
			this.radioEntityChar.CheckedChanged += new EventHandler(this.radioEntityChar_CheckedChanged);
			// 
			// lblSemiColon
			// 
			this.lblSemiColon.Location = new Point(448, 300);
			this.lblSemiColon.Name = "lblSemiColon";
			this.lblSemiColon.Size = new Size(16, 20);
			this.lblSemiColon.TabIndex = 10;
			this.lblSemiColon.Text = ";";
			this.lblSemiColon.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblAmpersand
			// 
			this.lblAmpersand.Location = new Point(358, 299);
			this.lblAmpersand.Name = "lblAmpersand";
			this.lblAmpersand.Size = new Size(16, 20);
			this.lblAmpersand.TabIndex = 8;
			this.lblAmpersand.Text = "&&";
			this.lblAmpersand.TextAlign = ContentAlignment.MiddleRight;
			// 
			// textEntity
			// 
			this.textEntity.Location = new Point(374, 299);
			this.textEntity.Name = "textEntity";
			this.textEntity.Size = new Size(72, 20);
			this.textEntity.TabIndex = 9;
			this.textEntity.TextChanged += new EventHandler(this.textEntity_TextChanged);
			// 
			// textCharacter
			// 
			this.textCharacter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.textCharacter.Location = new Point(406, 347);
			this.textCharacter.MaxLength = 1;
			this.textCharacter.Name = "textCharacter";
			this.textCharacter.Size = new Size(40, 20);
			this.textCharacter.TabIndex = 15;
			this.textCharacter.TextChanged += new EventHandler(this.textCharacter_TextChanged);
			// 
			// lblUnicodeEquals
			// 
			this.lblUnicodeEquals.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.lblUnicodeEquals.Location = new Point(384, 347);
			this.lblUnicodeEquals.Name = "lblUnicodeEquals";
			this.lblUnicodeEquals.Size = new Size(22, 20);
			this.lblUnicodeEquals.TabIndex = 14;
			this.lblUnicodeEquals.Text = "=";
			this.lblUnicodeEquals.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// textUnicode
			// 
			this.textUnicode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.textUnicode.Location = new Point(316, 347);
			this.textUnicode.MaxLength = 5;
			this.textUnicode.Name = "textUnicode";
			this.textUnicode.Size = new Size(68, 20);
			this.textUnicode.TabIndex = 13;
			this.textUnicode.TextChanged += new EventHandler(this.textUnicode_TextChanged);
			// 
			// lblUnicodePrefix
			// 
			this.lblUnicodePrefix.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.lblUnicodePrefix.Location = new Point(274, 347);
			this.lblUnicodePrefix.Name = "lblUnicodePrefix";
			this.lblUnicodePrefix.Size = new Size(40, 20);
			this.lblUnicodePrefix.TabIndex = 12;
			this.lblUnicodePrefix.Text = "&U+";
			this.lblUnicodePrefix.TextAlign = ContentAlignment.MiddleRight;
			// 
			// btnRemoveCustom
			// 
			this.btnRemoveCustom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnRemoveCustom.Location = new Point(266, 455);
			this.btnRemoveCustom.Name = "btnRemoveCustom";
			this.btnRemoveCustom.Size = new Size(172, 23);
			this.btnRemoveCustom.TabIndex = 19;
			this.btnRemoveCustom.Text = "&Remove";
			this.btnRemoveCustom.Click += new EventHandler(this.btnRemoveCustom_Click);
			// 
			// btnAddCustom
			// 
			this.btnAddCustom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnAddCustom.Location = new Point(266, 427);
			this.btnAddCustom.Name = "btnAddCustom";
			this.btnAddCustom.Size = new Size(172, 23);
			this.btnAddCustom.TabIndex = 18;
			this.btnAddCustom.Text = "&Add/change";
			this.btnAddCustom.Click += new EventHandler(this.btnAddCustom_Click);
			// 
			// btnPopulateCustomEntites
			// 
			this.btnPopulateCustomEntites.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnPopulateCustomEntites.Location = new Point(266, 483);
			this.btnPopulateCustomEntites.Name = "btnPopulateCustomEntites";
			this.btnPopulateCustomEntites.Size = new Size(172, 23);
			this.btnPopulateCustomEntites.TabIndex = 0;
			this.btnPopulateCustomEntites.Text = "&Populate from files";
			this.btnPopulateCustomEntites.Click += new EventHandler(this.btnPopulateCustomEntites_Click);
			// 
			// listCustomEntities
			// 
			this.listCustomEntities.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listCustomEntities.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader9,
				this.columnHeader10});
			this.listCustomEntities.FullRowSelect = true;
			this.listCustomEntities.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.listCustomEntities.HideSelection = false;
			this.listCustomEntities.Location = new Point(6, 296);
			this.listCustomEntities.MultiSelect = false;
			this.listCustomEntities.Name = "listCustomEntities";
			this.listCustomEntities.Size = new Size(256, 211);
			this.listCustomEntities.TabIndex = 4;
			this.listCustomEntities.UseCompatibleStateImageBehavior = false;
			this.listCustomEntities.View = View.Details;
			this.listCustomEntities.SelectedIndexChanged += new EventHandler(this.listCustomEntities_SelectedIndexChanged);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Entity";
			this.columnHeader3.Width = 88;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Info";
			this.columnHeader4.Width = 32;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Character";
			this.columnHeader9.Width = 61;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Unicode";
			this.columnHeader10.Width = 53;
			// 
			// lblCustomEntities
			// 
			this.lblCustomEntities.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lblCustomEntities.Location = new Point(8, 276);
			this.lblCustomEntities.Name = "lblCustomEntities";
			this.lblCustomEntities.Size = new Size(152, 20);
			this.lblCustomEntities.TabIndex = 3;
			this.lblCustomEntities.Text = "Custom entities";
			this.lblCustomEntities.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblEntityGroups
			// 
			this.lblEntityGroups.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lblEntityGroups.Location = new Point(8, 8);
			this.lblEntityGroups.Name = "lblEntityGroups";
			this.lblEntityGroups.Size = new Size(152, 20);
			this.lblEntityGroups.TabIndex = 0;
			this.lblEntityGroups.Text = "Entity groups";
			this.lblEntityGroups.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// bgwReadTagLists
			// 
			this.bgwReadTagLists.WorkerReportsProgress = true;
			this.bgwReadTagLists.WorkerSupportsCancellation = true;
			this.bgwReadTagLists.DoWork += new DoWorkEventHandler(this.bgwReadTagLists_DoWork);
			// 
			// bgwReadEntityLists
			// 
			this.bgwReadEntityLists.WorkerReportsProgress = true;
			this.bgwReadEntityLists.WorkerSupportsCancellation = true;
			this.bgwReadEntityLists.DoWork += new DoWorkEventHandler(this.bgwReadEntityLists_DoWork);
			// 
			// XMLConfiguratorControl_v2
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tabControl);
			this.Name = "XMLConfiguratorControl_v2";
			this.Size = new Size(504, 548);
			this.tabControl.ResumeLayout(false);
			this.tpFilePreview.ResumeLayout(false);
			this.groupFiles.ResumeLayout(false);
			this.groupFiles.PerformLayout();
			this.groupEncoding.ResumeLayout(false);
			this.groupEncoding.PerformLayout();
			this.tpGeneral.ResumeLayout(false);
			this.gbLog.ResumeLayout(false);
			this.gbContent.ResumeLayout(false);
			this.gbDTD.ResumeLayout(false);
			this.gbDTD.PerformLayout();
			this.tpTagsAttributes.ResumeLayout(false);
			this.tpTagsAttributes.PerformLayout();
			this.groupOccurrences.ResumeLayout(false);
			this.tpEntities.ResumeLayout(false);
			this.tpEntities.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Overridables

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// Stretches the comment checkbox down to the clear button so its two-line text fits;
			// with the designer values, 192 - 160 gives a height of 32.
			cbTagComment.Height = btnClearAll.Top - cbTagComment.Top;
		}

		/// <summary>
		/// Az XML feldalgozásnál hasznáható összeolvasztási módozatot állítja be a vezérlőn.
		/// </summary>
		private void InitializeWSHandlingCombo()
		{            
			// The order Inherit, Preserve, Normalize must match indices 0, 1 and 2 used by
			// LoadControlStatesForTag and cmbTagWS_SelectedIndexChanged.
			cmbTagWS.Items.Clear();

			string AsString = RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.WSInherit" );
			string PsString = RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.WSPreserve" );
			string NsString = RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.WSNormalize" );

			cmbTagWS.Items.Add( AsString );
			cmbTagWS.Items.Add( PsString );
			cmbTagWS.Items.Add( NsString );
		}

		/// <summary>
		/// Az entitáscsoportok leltárja a vezérlőn belül.
		/// </summary>
		private void InitializeEntityGroupTags()
		{
			// Each item's Tag carries its XmlEntityGroupes value by position in the designer's
			// item order; ItemCheck and LoadControlStatesForEntityGroupes cast Tag back, so the
			// two orders must stay in step.
			listEntityGroupes.Items[0].Tag = XmlEntityGroupes.XMLPredefined;
			listEntityGroupes.Items[1].Tag = XmlEntityGroupes.HTMLSymbol;
			listEntityGroupes.Items[2].Tag = XmlEntityGroupes.HTMLSpecial;
			listEntityGroupes.Items[3].Tag = XmlEntityGroupes.HTMLLatin1;
			listEntityGroupes.Items[4].Tag = XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows;			
			listEntityGroupes.Items[5].Tag = XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators;
			listEntityGroupes.Items[6].Tag = XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters;
			listEntityGroupes.Items[7].Tag = XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations;
			listEntityGroupes.Items[8].Tag = XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary;			
			listEntityGroupes.Items[9].Tag = XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations;
			listEntityGroupes.Items[10].Tag = XmlEntityGroupes.ISOTECHGeneralTechnical;
			listEntityGroupes.Items[11].Tag = XmlEntityGroupes.ISOPUBPublishing;
			listEntityGroupes.Items[12].Tag = XmlEntityGroupes.ISODIADiacriticalMarcs;
			listEntityGroupes.Items[13].Tag = XmlEntityGroupes.ISONUMNumericAndLineDrawing;
			listEntityGroupes.Items[14].Tag = XmlEntityGroupes.MMLALIASMathMLAliases;
			listEntityGroupes.Items[15].Tag = XmlEntityGroupes.MMLEXTRAMathMLAdditions;
		}

		/// <summary>
		/// Hogy mely vezérlők aktívak és melyek nem, azt az aktuális állapot alapján állítja be.
		/// </summary>
		private void UpdateControlStates()
		{
			// Tags...
			btnAddTag.Enabled = txtTag.Text.Length > 0;
			// Per-tag controls need a selected row; every condition that reads cachedTag tests the
			// selection count first, relying on cachedTag being loaded whenever a row is selected.
			btnDeleteTag.Enabled = lstHandledTags.SelectedItems.Count > 0;
			cbInline.Enabled = lstHandledTags.SelectedItems.Count > 0;
			// Placeholder is offered only for inline tags; cbInline_CheckedChanged calls back here
			// so it follows the inline box.
			cbPlaceholder.Enabled = lstHandledTags.SelectedItems.Count > 0 && cbInline.Checked;
			cbNonTrans.Enabled = lstHandledTags.SelectedItems.Count > 0;
			// Non-translated tags get no whitespace choice; inline tags cannot carry context IDs
			// or comments for siblings.
			cmbTagWS.Enabled = lstHandledTags.SelectedItems.Count > 0 && !cachedTag.NonTranslated;
			cbTagContext.Enabled = lstHandledTags.SelectedItems.Count > 0 && !cachedTag.Inline;
			cbTagComment.Enabled = lstHandledTags.SelectedItems.Count > 0 && !cachedTag.Inline;
			btnAddAttr.Enabled = txtAttr.Text.Length > 0 && cachedTag != null;
			btnDeleteAttr.Enabled = lstAttributes.SelectedItems.Count > 0;

			// Attributes...
			cbAttrFiltered.Enabled = lstAttributes.SelectedItems.Count > 0 && cachedTag.Inline;
			// Required and Filtered apply only to attributes of inline tags, non-translation only
			// when the tag is translated, and attribute context and comment only for non-inline
			// tags.
			cbAttrRequired.Enabled = lstAttributes.SelectedItems.Count > 0 && cachedTag.Inline;
			cbAttrTranslatable.Enabled = lstAttributes.SelectedItems.Count > 0 ;
			btnAttrNonTrans.Enabled = lstAttributes.SelectedItems.Count > 0 && !cachedTag.NonTranslated;
			btnAttrContext.Enabled = lstAttributes.SelectedItems.Count > 0 && !cachedTag.Inline;
			btnAttrComment.Enabled = lstAttributes.SelectedItems.Count > 0 && !cachedTag.Inline;
			btnRemoveCustom.Enabled = listCustomEntities.SelectedItems.Count > 0;
			// Add/change needs an entity name plus a type; the two tag types need nothing more,
			// while Character also needs both the code and the character box filled.
			btnAddCustom.Enabled = textEntity.Text.Length > 0 && (radioEntityInline.Checked || radioEntityTag.Checked || (radioEntityChar.Checked && textUnicode.Text.Length > 0 && textCharacter.Text.Length > 0));
			
			// Entities...
			textCharacter.Enabled = radioEntityChar.Checked;
			// Code and character boxes are usable only for the Character type, and the type
			// buttons only once an entity name is typed.
			textUnicode.Enabled = radioEntityChar.Checked;
			radioEntityChar.Enabled = textEntity.Text.Length > 0;
			radioEntityInline.Enabled = textEntity.Text.Length > 0;
			radioEntityTag.Enabled = textEntity.Text.Length > 0;
		}


		/// <summary>
		/// Az eseménykezelők hozzákötése
		/// </summary>
		private void InitializeEventHandlers()
		{
			// Without a configuration nothing is subscribed; SetConfigurationWithName calls this
			// again once it has one.
			if (config == null)
				return;

			// Through these three handlers the file, tag and entity lists follow config, so
			// handlers that add or remove those items only need to change config.
			config.SampleFileListChangedEvent += new SimpleEventHandler(HandleSampleFileListChangedEvent);
			config.TagListChangedEvent += new SimpleEventHandler(HandleTagListChangedEvent);
			config.EntityListChangedEvenet += new SimpleEventHandler (HandleEntityListChangedEvent);
		}

		/// <summary>
		/// Saves through config.Save() with no checks of its own, unlike
		/// PrepareForSaveConfigration.
		/// </summary>
		public void SaveConfiguration()
		{
			config.Save();
		}

		
		private void HandleEntityListChangedEvent()
		{
			// Each listed name is struck off a copy of config's names as it is seen, so afterwards
			// the copy holds only names still to add. Config {a, b, c} with rows {b, d}: d is
			// removed, b is kept, and a and c are appended.
			List<string> EntityNamesInConfig = config.GetCustomEntityNames();
			List<ListViewItem> itemsToDelete = new List<ListViewItem>();
			
			foreach (ListViewItem item in listCustomEntities.Items)
			{
				if (!EntityNamesInConfig.Contains(item.SubItems[0].Text))
					itemsToDelete.Add(item);
				// Runs for every row, so a name already listed is not added again below.
				EntityNamesInConfig.Remove(item.SubItems[0].Text);
			}


			// Rows to drop are collected first and removed in a second pass, so the enumeration
			// above never sees the collection change.
			foreach (ListViewItem item in itemsToDelete)
				listCustomEntities.Items.Remove(item);

			// Surviving rows keep their columns; only new rows read info, character and code from
			// config.
			foreach (string name in EntityNamesInConfig)
                listCustomEntities.Items.Add(new ListViewItem(new string[] { name, config.GetCustomEntityInformation(name), config.GetCustomEntityCharacter(name), config.GetCustomEntityCode(name) }));


		}


		/// <summary>
		/// Egy teszt XML fájl frissülése miatt fellépõ eseményeket dolgozza fel.
		/// </summary>
		private void HandleSampleFileListChangedEvent()
		{			
			// Syncs comboPreviewdFile and then listFiles with config's sample paths by name: rows
			// no longer configured go, new paths are appended, and the rest stay in place.
			string [] fileNamesInConfig = config.SampleFilePaths;
			List<string> sampleFileNamesInConfig = new List<string>(fileNamesInConfig);

			
			// Make sure the combobox only contains the files in the config
			List<string> listedFiles = new List<string>();
			// Walks backwards so RemoveAt(i) shifts only rows already visited.
			for (int i = comboPreviewdFile.Items.Count - 1; i >= 0; i--)
			{
				if (!sampleFileNamesInConfig.Contains(comboPreviewdFile.Items[i].ToString()))
				{
					// When the previewed file goes, the preview is cleared and the selection moves
					// to position Count - 2, the previous row when the removed one is last; with a
					// single row this is -1, and comboPreviewdFile_SelectedIndexChanged clears the
					// encoding selection.
					if ( i == comboPreviewdFile.SelectedIndex ) {
						textPreview.Text = "";
						comboPreviewdFile.SelectedIndex = comboPreviewdFile.Items.Count - 2;
					}
					comboPreviewdFile.Items.RemoveAt(i);
				}
				else
					listedFiles.Add(comboPreviewdFile.Items[i].ToString());
			}
			foreach (string fileName in sampleFileNamesInConfig)
			{
				if (!listedFiles.Contains(fileName))
				{
					comboPreviewdFile.Items.Add(fileName);
					
					// If config's last path is among the new rows it becomes the previewed file;
					// with a and b listed and config {a, b, c}, c is appended and selected.
					if ( fileName == sampleFileNamesInConfig[sampleFileNamesInConfig.Count - 1] )
						comboPreviewdFile.SelectedIndex = comboPreviewdFile.Items.Count - 1;
				}
			}


			// And the same for the on the File tab pages
			listedFiles.Clear();
			// Same sync for the first tab's file list, without selection handling.
			for (int i = listFiles.Items.Count - 1; i >= 0; i--)
			{
				if (!sampleFileNamesInConfig.Contains(listFiles.Items[i].ToString()))
					listFiles.Items.RemoveAt(i);
				else
					listedFiles.Add(listFiles.Items[i].ToString());
			}
			foreach (string fileName in sampleFileNamesInConfig)
			{
				if (!listedFiles.Contains(fileName))
				{
					listFiles.Items.Add(fileName);
				}
			}
		}


		/// <summary>
		/// Az elérhető kódlapok betöltése
		/// </summary>
		private void InitializeEncodingList()
		{
			// Nullázzuk ezeket...
			codePageKeys.Clear();
			codePageNames.Clear();

			// A plain text converterbõl beolvassuk a kódlapok listáját, hiszen azokat mindenki indokolatlanul beleégette a saját vezérlõjébe...
			PlainTextConverter pt = new PlainTextConverter();
			// generateCodePages returns one flat list whose first half holds display names and
			// second half the matching keys. With six entries, indices 0-2 go to codePageNames and
			// 3-5 to codePageKeys, so name i pairs with key i.
			ArrayList ptCodepages = pt.generateCodePages();

			// A listán a kulcsok és nevek vannak keverve. Szétválogatjuk...
			for (int i = 0; i<ptCodepages.Count/2; i++ )
			{
				codePageNames.Add((string)ptCodepages[i]);
			}

			// Runs from the half to the end; with an odd count the middle entry lands here, giving
			// one more key than names.
			for (int i = ptCodepages.Count/2; i != ptCodepages.Count;  i++)
			{
				codePageKeys.Add((string)ptCodepages[i]);
			}

			// A kimenõ kódlap listában a legelsõ legyen az eredeti is>...
			comboOutputEncoding.Items.Add (RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.SameAsOriginal"));

			// És már lehet is másolni...
			for (int i = 0; i < codePageNames.Count; i++)
			{
				// All three controls get each name in one pass, so row i of listEncodings and
				// comboInputEncoding is key i and row i + 1 of comboOutputEncoding is key i.
				listEncodings.Items.Add(codePageNames[i]);
				comboInputEncoding.Items.Add(codePageNames[i]);
				comboOutputEncoding.Items.Add(codePageNames[i]);
			}
		}
		#endregion Overridables

		#region Methods
		/// <summary>
		/// Metódus plugin keretrendszeren belüli beállításhoz. Ha konfiguráció található a plugin belsõ nevével, akkor a használatban lesz, ha nem, akkor nem. Adni kell kiinduló konfigurációt egyébként a data használatával.
		/// Nem tölti be a konfigurációk adatait, ezt külön meg kell adni!
		/// </summary>
		/// <param name="nametoassign"></param>
		public void SetConfigurationWithName( string nametoassign, string configtocopy )
		{
			// Only looks up or creates a configuration when none is set; an existing one is just
			// reloaded into the controls.
			if ( config == null )
			{
				// Start by looking for stored configuration. We may already have one!
				List<XmlFilterConfiguration_v2> storedConfigurations = XmlFilterConfiguration_v2.GetFilterConfigurations();
				foreach (XmlFilterConfiguration_v2 fc in storedConfigurations)
				{
					// Each stored configuration named configtocopy replaces config with a new one
					// named nametoassign holding a copy of its data, so with several matches the
					// last wins.
					if (fc.Name == configtocopy)
					{
						config = new XmlFilterConfiguration_v2(nametoassign);
						config.CopyData(fc, false);
					}
				}

				// If we didn't have a settings file, create a new default configuration.
				if ( config == null )
					config = new XmlFilterConfiguration_v2(nametoassign);                
			}


			// Subscribing here covers the designer constructor, which had no config; loading fires
			// the change handlers, which write into config, so Dirty is cleared afterwards.
			InitializeEventHandlers();
			LoadDataFromConfiguration();


			// Reset the dirty flag...
			if ( config != null )
				config.Dirty = false;

		}
		private void LoadDataFromConfiguration()
		{
			// TAB 1: Preview & DTD
			textDTD.Text = config.SampleDTDPath;

			// May select a file and load its preview.
			HandleSampleFileListChangedEvent();

			// TAB 2: Encoding
			cbLogWarnings.Checked = config.LogWarnings;
			cbImportComments.Checked = config.ImportComments;
			cbDetectEncoding.Checked = config.DetectEncoding;
			// A key missing from codePageKeys gives -1 and no selection; if that changes the
			// selection, comboInputEncoding_SelectedIndexChanged stores the UTF-8 code page.
			comboInputEncoding.SelectedIndex = codePageKeys.IndexOf(config.InputEncodingKey.ToString());
			// Same-as-original maps to row 0, any other key to its position plus one: a key at
			// codePageKeys[3] selects row 4, and an unknown key gives -1 + 1 = 0.
			comboOutputEncoding.SelectedIndex = config.OutputEncodingKey == XmlFilterConfiguration_v2.SameAsOriginalEncodingKey ? 0 : codePageKeys.IndexOf(config.OutputEncodingKey.ToString()) + 1;
			cbDefNormalizeWS.Checked = config.NormalizeWhiteSpaceByDef;
			cbObserveXmlSpace.Checked = config.ObserveSpaceAttribute;
			cbRestoreCustomEntities.Checked = config.RestoreCustomEntities;
			txtDtdAssoc.Text = config.DtdName;

			// TAB 4: Entities
			LoadControlStatesForEntityGroupes();

			// Load up controls with current data...
			HandleTagListChangedEvent();
			// Tags and entities are loaded through their change handlers, which already add and
			// remove rows by name.
			HandleEntityListChangedEvent();
		}

		/// <summary>
		/// Konfigurációból beállítja az entitás-csoportok fülét
		/// </summary>
		private void LoadControlStatesForEntityGroupes()
		{
			List<XmlEntityGroupes> enabledGroupes = config.GetSupportedEntityGroupes();
            foreach (ListViewItem entgrp in listEntityGroupes.Items)
			{
				// Setting Checked raises listEntityGroupes_ItemCheck, which writes the group back
				// into config and keeps the first group checked whatever config says.
				entgrp.Checked = enabledGroupes.Contains((XmlEntityGroupes)entgrp.Tag);
			}
		}

		private void btnAddFile_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.DefaultExt = "xml";
			dlg.Title = RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.SelectSampelFile");
			// The first filter pair lists .xml, .sgm and .sgml files, the second any file.
			dlg.Filter = RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.XmlExtension") + "|*.xml; *.sgm; *.sgml|" + RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.AllFiles") + "|*.*";
			dlg.Multiselect = true;

			if ( dlg.ShowDialog(this) == DialogResult.OK ) {
				// All chosen paths go to config in one call; the lists here are refreshed only by
				// HandleSampleFileListChangedEvent.
				config.AddSampleFile(dlg.FileNames);
			}
		}

		private void btnRemoveFile_Click(object sender, EventArgs e)
		{
			// listFiles allows extended multi-selection, so every selected path is removed in one
			// call.
			string[] names = new string[listFiles.SelectedIndices.Count];
			for (int i = 0; i < listFiles.SelectedItems.Count; i++)
				names[i] = listFiles.SelectedItems[i].ToString();
			
			config.RemoveSampleFile(names);
		}

		private void comboPreviewdFile_SelectedIndexChanged(object sender, EventArgs e)
		{
			// There are no files to show
			if ( comboPreviewdFile.SelectedIndex == -1 )
			{	
				// Clearing the encoding selection here means no encoding can be stored while no
				// file is previewed.
				textPreview.Text = "";
				listEncodings.SelectedIndex = -1;

				// done
				return;
			}
			
			// Retrive the stored encoding
			int storedEncoding = config.GetStoredEncodingForFile ( comboPreviewdFile.Text );

			// Set the selected item
			for ( int i = 0; i < codePageKeys.Count; i++ ) {
				// Check if the encoding matches the one selected this time, we have a winner...
				if ( codePageKeys[i] == storedEncoding.ToString() ) {
					// Selecting the row raises listEncodings_SelectedIndexChanged, which stores
					// the same code page and refreshes the preview; a code page not in
					// codePageKeys leaves the previous selection.
					listEncodings.SelectedIndex = i;
					break;
				}
			}

			// Also called directly, because no event fires when the matching row was already
			// selected.
			RefreshPreview();
		}

		private void RefreshPreview()
		{
			if ( comboPreviewdFile.SelectedIndex == -1 )
				return;

			// The wait cursor is released in the finally block even if something throws outside
			// the inner handlers.
			CursorChanger cc = new CursorChanger(Cursors.WaitCursor);

			try
			{
				// Retrive the stored encoding
				int storedEncoding = config.GetStoredEncodingForFile(comboPreviewdFile.Text);

				// Retrieve the contents
				StringBuilder sb = new StringBuilder();
				try
				{
					// GetEncoding throws for a code page the platform does not support; the
					// general catch then shows the unexpected-error text.
					Encoding original = Encoding.GetEncoding(storedEncoding);
					// The false argument turns off byte order mark detection, so the file is read
					// with exactly the stored encoding.
					StreamReader sr = new StreamReader(comboPreviewdFile.Text, original, false);
					
					// Reads at most 1024 lines (i from 0 to 1023), each ending in CRLF; the text
					// is then cut to 16384 characters, so large files show only their start.
					for (int i = 0; !sr.EndOfStream && i <= 1023; i++)
					{
						sb.Append(sr.ReadLine());
						sb.Append("\r\n");
					}

					sr.Close();
				}
				catch(FileNotFoundException)
				{
					// A missing file, folder or drive all show the file-removed text; any other
					// failure shows a general error text instead of partial content.
					sb.Length = 0;
					sb.Append(RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.FileRemoved"));
				}
				catch(DirectoryNotFoundException)
				{
					sb.Length = 0;
					sb.Append(RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.FileRemoved"));
				}
				catch(DriveNotFoundException)
				{
					sb.Length = 0;
					sb.Append(RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.FileRemoved"));
				}
				catch(Exception)
				{
					sb.Length = 0;
					sb.Append(RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.UnexpectedPreviewError"));
				}
				// Beállítjuk a szöveget
				if (sb.Length > 16384)
					sb.Remove(16384, sb.Length - 16384);

				textPreview.Text = sb.ToString();
			}
			finally
			{
				if ( cc != null )
					cc.Dispose();
			}
		}

		private void listEncodings_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Nothing is stored without a previewed file and a selected encoding; the row index
			// picks the key from codePageKeys, which lines up with listEncodings.
			if (comboPreviewdFile.SelectedIndex == -1 || listEncodings.SelectedIndex == -1)
				return;
			
			// Retrieve the encoding from the combo box...
			config.SetStoredEncodingForFile(comboPreviewdFile.Text, int.Parse(codePageKeys[listEncodings.SelectedIndex]));

			// Refresh the preview window
			RefreshPreview();
		}

		private void btnBrowseDtd_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.DefaultExt = "dtd";
			dlg.Title = RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.SelectDTD");
			dlg.Filter = RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.DtdFiles") + "|*.dtd";

			if ( dlg.ShowDialog() != DialogResult.OK )
				return;
			
			// textDTD is read-only; it is set only here and when loading.
			textDTD.Text = dlg.FileName;
			config.SampleDTDPath = dlg.FileName;

			// Ha mintha már rendezve lenne az ügy, akkor nem akarunk mindenféle dolgot kiírni.
			if (Path.GetFileNameWithoutExtension(txtDtdAssoc.Text) == Path.GetFileNameWithoutExtension(dlg.FileName))
				return;

            // Kérdezzük, hogy akarjuk-e ezt szerkeszteni, mégsem, stb...
			string message = RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlConfiguratorControl.UpdateAssocDTDName");
			// The question is asked only when the associated name differs from the chosen file's
			// base name, for dtd/book.dtd that is book. On Yes, setting txtDtdAssoc raises
			// txtDtdAssoc_TextChanged, which stores it in config.DtdName.
			string caption = AppDefines.AppName;
            if ( MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes )
				return;
			
			// Ok, még nem volt korábbi DTD név, és amit most kiválasztottak kicsit hosszadalmasabb, mint ami a név kell legyen. Szóval átállítjuk...
			txtDtdAssoc.Text = Path.GetFileNameWithoutExtension(dlg.FileName);
		}

		/// <summary>
		/// These general-tab handlers copy their state straight into config, also when
		/// LoadDataFromConfiguration sets the boxes.
		/// </summary>
		private void cbLogWarnings_CheckedChanged(object sender, EventArgs e)
		{
			config.LogWarnings = cbLogWarnings.Checked;
		}

		private void cbImportComments_CheckedChanged(object sender, EventArgs e)
		{
			config.ImportComments = cbImportComments.Checked;
		}

		private void cbDetectEncoding_CheckedChanged(object sender, EventArgs e)
		{
			config.DetectEncoding = cbDetectEncoding.Checked;
		}
		
		private void cbDefNormalizeWS_CheckedChanged(object sender, EventArgs e)
		{
			config.NormalizeWhiteSpaceByDef = cbDefNormalizeWS.Checked;
		}
		
		private void cbObserveXmlSpace_CheckedChanged(object sender, EventArgs e)
		{
			config.ObserveSpaceAttribute = cbObserveXmlSpace.Checked;
		}

		private void cbRestoreCustomEntities_CheckedChanged(object sender, EventArgs e)
		{
			config.RestoreCustomEntities = cbRestoreCustomEntities.Checked;
		}

		private void comboInputEncoding_SelectedIndexChanged(object sender, EventArgs e)
		{
			// No selection stores the UTF-8 code page; otherwise the key at the same index is
			// parsed.
			if ( comboInputEncoding.SelectedIndex < 0 )
				config.InputEncodingKey = Encoding.UTF8.CodePage;
			else
				config.InputEncodingKey = int.Parse(codePageKeys[comboInputEncoding.SelectedIndex]);
		}

		private void comboOutputEncoding_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Row 0 or no selection means same as original; row n maps to codePageKeys[n - 1], so
			// row 4 stores key 3.
			if ( comboOutputEncoding.SelectedIndex <= 0 )
				config.OutputEncodingKey = XmlFilterConfiguration_v2.SameAsOriginalEncodingKey;
			else
				config.OutputEncodingKey = int.Parse(codePageKeys[comboOutputEncoding.SelectedIndex - 1]);
		}

		private void txtDtdAssoc_TextChanged(object sender, EventArgs e)
		{
			config.DtdName = txtDtdAssoc.Text;
		}


		private void btnPopulate_Click(object sender, EventArgs e)
		{
			// Tag lists are first read from the sample files behind a progress form, then the
			// handled tags are populated from them.
			using (new CursorChanger(Cursors.WaitCursor))
			{
				// Az aktuális táglista frissítése
				RefreshConfigTagList();
				// Magától populáljon...
				config.PopulateHandledTagsFromSampleFiles();
			}
		}

		private void HandleTagListChangedEvent()
		{
			// Rows whose name left config are removed and new names appended with their info;
			// surviving rows keep their info column unchanged.
			List<string> TagNamesInConfig = config.GetTagNames();
			List<ListViewItem> itemsToDelete = new List<ListViewItem>();
			
			foreach (ListViewItem item in lstHandledTags.Items)
			{
				if (!TagNamesInConfig.Contains(item.SubItems[0].Text))
					itemsToDelete.Add(item);
			}

			foreach (ListViewItem item in itemsToDelete)
				lstHandledTags.Items.Remove(item);

			// Names still shown after removal; any config name not here is new.
			List<string> tagsAlreadyInList = new List<string>();

			foreach (ListViewItem item in lstHandledTags.Items)
			{
				if (!tagsAlreadyInList.Contains(item.SubItems[0].Text))
					tagsAlreadyInList.Add(item.SubItems[0].Text);
			}

			foreach (string name in TagNamesInConfig)
			{
				if (!tagsAlreadyInList.Contains(name))
					lstHandledTags.Items.Add(new ListViewItem(new string[] { name, config.GetTagInfo(name) }));
			}
		}

		private void lstHandledTags_SelectedIndexChanged(object sender, EventArgs e)
		{	
            // With no row selected, RefreshAttributeList sees a null tag and removes every
            // attribute row.
            if ( lstHandledTags.SelectedItems.Count == 0 )
            {                
				cachedTag = null;
				RefreshAttributeList();
			} 
            else 
            {
				LoadControlStatesForTag(lstHandledTags.SelectedItems[0].SubItems[0].Text);
			}

			UpdateControlStates();
		}

		private void LoadControlStatesForTag(string name)
		{
			// If the row was not selected, setting Selected raises
			// lstHandledTags_SelectedIndexChanged, which calls this method again for the same
			// name; the nested call finds the row selected and goes no deeper.
			for (int i = 0; i < lstHandledTags.Items.Count; i++)
			{
				if (lstHandledTags.Items[i].SubItems[0].Text == name)
				{
					if (!lstHandledTags.Items[i].Selected)
						lstHandledTags.Items[i].Selected = true;
					// lstHandledTags is single-select, so SelectedItems[0] is the row just found.
					lstHandledTags.SelectedItems[0].EnsureVisible();
					break;
				}
			}

			// Beolvassuk a beállításokat hozzá...
			cachedTag = config.GetTag(name);

			// Set the controls to the read data...
			cbInline.Checked = cachedTag.Inline;
			// cachedTag is set before these Checked and SelectedIndex writes, so the handlers they
			// fire find equal values and return without setting Dirty.
			cbPlaceholder.Checked = cachedTag.Placeholder;
			cbNonTrans.Checked = cachedTag.NonTranslated;

			// Uses the same index order as cmbTagWS_SelectedIndexChanged, so writing the combo
			// leaves the tag unchanged.
			switch(cachedTag.WSHandling)
			{
				case WSHandlingType.Inherit: cmbTagWS.SelectedIndex = 0; break;
				case WSHandlingType.Preserve: cmbTagWS.SelectedIndex = 1; break;
				case WSHandlingType.Normalize: cmbTagWS.SelectedIndex = 2; break;
			}
			
			cbTagContext.Checked = cachedTag.IsContextID;
			cbTagComment.Checked = cachedTag.IsComment;

			// comboFiles lists only the sample files where this tag was found, synced with the
			// same backward remove-and-append pass as the preview combo.
			string[] sampleFilesInConfig = config.GetSampleFilePaths(name);
			
			List<string> sampleFileNamesInConfig = new List<string>(sampleFilesInConfig);
			List<string> listedFiles = new List<string>();
			
			for (int i = comboFiles.Items.Count - 1; i >= 0; i--)
			{
				if (!sampleFileNamesInConfig.Contains(comboFiles.Items[i].ToString()))
				{
					if ( i == comboFiles.SelectedIndex ) {
						rtbOccurrence.Text = "";
						// A removed selected file moves the selection to position Count - 2, or to
						// none when it was the only file.
						comboFiles.SelectedIndex = comboFiles.Items.Count - 2;
					}
					comboFiles.Items.RemoveAt(i);
				}
				else
					listedFiles.Add(comboFiles.Items[i].ToString());
			}

			foreach (string fileName in sampleFileNamesInConfig)
			{
				if (!listedFiles.Contains(fileName))
				{
					comboFiles.Items.Add(fileName);
					
					// The tag's last sample file is selected when it is newly added.
					if ( fileName == sampleFileNamesInConfig[sampleFileNamesInConfig.Count - 1] )
						comboFiles.SelectedIndex = comboFiles.Items.Count - 1;
				}
			}


			// Called directly: the selected file may stay the same across tags, so no event fires,
			// yet the occurrences must be those of the new tag.
			comboFiles_SelectedIndexChanged(null, null);
			// Synced last, once cachedTag holds the new tag.
			RefreshAttributeList();
		}


		private void UpdateTagInformation()
		{
			if ( cachedTag == null )
				return;

			// Relies on a row being selected whenever cachedTag is set.
			lstHandledTags.SelectedItems[0].SubItems[1].Text = cachedTag.GetInfo();
		}

		private void UpdateAttributeInformation()
		{
			if ( cachedAtt == null )
				return;

			// Relies on an attribute row being selected whenever cachedAtt is set.
			lstAttributes.SelectedItems[0].SubItems[1].Text = cachedAtt.GetInfo();
		}


		private void RefreshAttributeList()
		{
			// Without a cached tag the list stays empty, so every row is removed.
			List<string> attributesInConfig = new List<string>();

			// If a tag is cached, we add all its attributes...
			if ( cachedTag != null )
				attributesInConfig = cachedTag.GetAttributeNames();

			// Remove the attributes not in the config
			List<ListViewItem> itemsToDelete = new List<ListViewItem>();
			// Rows whose name the new tag also has are kept as they are, info column included;
			// only names not yet shown get a row from config.GetAttributeInfo.
			foreach (ListViewItem item in lstAttributes.Items)
			{
				if (!attributesInConfig.Contains(item.SubItems[0].Text))
					itemsToDelete.Add(item);
			}

			foreach (ListViewItem item in itemsToDelete)
				lstAttributes.Items.Remove(item);

			List<string> attributesAlreadyInList = new List<string>();

			// Find the remaining items in the list and save them in a list not to add them again.
			foreach (ListViewItem item in lstAttributes.Items)
			{
				if (!attributesAlreadyInList.Contains(item.SubItems[0].Text))
					attributesAlreadyInList.Add(item.SubItems[0].Text);
			}

			// Add the items not already in the list
			foreach (string name in attributesInConfig)
			{
				if (!attributesAlreadyInList.Contains(name))
					lstAttributes.Items.Add(new ListViewItem (new string[] { name, config.GetAttributeInfo(cachedTag.Name, name)} ));
			}
		}


		private void cbInline_CheckedChanged(object sender, EventArgs e)
		{
			// Returns when the box already matches the tag, which keeps LoadControlStatesForTag
			// from setting Dirty.
			if ( cachedTag.Inline == cbInline.Checked)
				return;

			// Update dirty bit and cache....
			cachedTag.Inline = cbInline.Checked;
			config.Dirty = true;
			
			// Inline decides which tag and attribute controls are enabled, so states are
			// recomputed before the info column is updated.
			UpdateControlStates();
			UpdateTagInformation();
		}

		private void cbNonTrans_CheckedChanged(object sender, EventArgs e)
		{
			if ( cachedTag.NonTranslated == cbNonTrans.Checked)
				return;

			// Update dirty bit and cache....
			cachedTag.NonTranslated= cbNonTrans.Checked;
			config.Dirty = true;

			// Non-translated disables the whitespace combo and the attribute non-translation
			// button.
			UpdateControlStates();
			UpdateTagInformation();
		}

		private void cmbTagWS_SelectedIndexChanged(object sender, EventArgs e)
		{			
			// Index -1 leaves the tag as it is; Dirty is set only when the mapped value differs
			// from the old one.
			if ( cmbTagWS.SelectedIndex >= 0 ) {
				WSHandlingType oldWS = cachedTag.WSHandling;

				switch (cmbTagWS.SelectedIndex)
				{
					case 0: cachedTag.WSHandling = WSHandlingType.Inherit; break;
					case 1: cachedTag.WSHandling = WSHandlingType.Preserve; break;
					case 2: cachedTag.WSHandling = WSHandlingType.Normalize; break;
				}

				if ( oldWS != cachedTag.WSHandling )
					config.Dirty = true;
			}

			// The info column is refreshed even when nothing changed.
			UpdateTagInformation();
		}
		
		/// <summary>
		/// Same compare-then-write pattern as cbInline_CheckedChanged.
		/// </summary>
		private void cbTagContext_CheckedChanged(object sender, EventArgs e)
		{
			if ( cachedTag.IsContextID == cbTagContext.Checked)
				return;

			// Update dirty bit and cache....
			cachedTag.IsContextID = cbTagContext.Checked;
			config.Dirty = true;

			UpdateControlStates();
			UpdateTagInformation();
		}

		private void cbTagComment_CheckedChanged(object sender, EventArgs e)
		{
			if ( cachedTag.IsComment == cbTagComment.Checked)
				return;

			// Update dirty bit and cache....
			cachedTag.IsComment = cbTagComment.Checked;
			config.Dirty = true;

			UpdateControlStates();
			UpdateTagInformation();
		}


		private void btnDeleteTag_Click(object sender, EventArgs e)
		{
			// Only config changes here; the button is enabled only while a row is selected.
			config.RemoveTag(lstHandledTags.SelectedItems[0].SubItems[0].Text);
		}

		private void btnAddTag_Click(object sender, EventArgs e)
		{
			// Names are compared case-sensitively, so Para and para count as different tags.
			List<string> tagNamesInList = new List<string>();
			foreach (ListViewItem item in lstHandledTags.Items)
			{
				if (!tagNamesInList.Contains(item.SubItems[0].Text))	
					tagNamesInList.Add(item.SubItems[0].Text);
			}

			if (!tagNamesInList.Contains(txtTag.Text))
			{
				config.AddHandledTag(txtTag.Text);
				// Selects the new row if the list already holds it, and loads the new tag into
				// cachedTag and the controls in either case.
				LoadControlStatesForTag(txtTag.Text);
			}
		}

		private void txtTag_TextChanged(object sender, EventArgs e)
		{
			UpdateControlStates();
		}

		private void lstHandledTags_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if ( e.Column != 0 )
				return;

			// Only the name column sorts; an unsorted list goes to descending first. Sorting and
			// ListSorter's order are set together, since ListSorter does the comparing.
			switch ( lstHandledTags.Sorting )
			{
				case SortOrder.Descending:
					lstHandledTags.Sorting = SortOrder.Ascending;
					(lstHandledTags.ListViewItemSorter as ListSorter).SortOrder = SortOrder.Ascending;
					break;
				case SortOrder.None:
				case SortOrder.Ascending:
					lstHandledTags.Sorting = SortOrder.Descending;
					(lstHandledTags.ListViewItemSorter as ListSorter).SortOrder = SortOrder.Descending;
					break;
			}

			// Sorting can move the selected row out of view, so it is scrolled back.
			lstHandledTags.Sort();
			if ( lstHandledTags.SelectedItems.Count > 0 )
				lstHandledTags.SelectedItems[0].EnsureVisible();
		}

		private void txtTag_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter acts as the add button only while it is enabled; marking the key handled stops
			// further processing of it.
			if (e.KeyChar == '\r' && btnAddTag.Enabled) {
				e.Handled = true;
				btnAddTag_Click(null, null);
			}
		}

		private void lstAttributes_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Alkalmazzuk a változásokat...
			if ( lstAttributes.SelectedItems.Count == 0 )
			{
				// UpdateOccurencePreview then shows the tag without an attribute highlight.
				cachedAtt = null;
			}
			else
			{
				LoadControlStatesForAttribute(lstAttributes.SelectedItems[0].SubItems[0].Text);
			}

			UpdateControlStates();
			UpdateOccurencePreview();
		}

		private void LoadControlStatesForAttribute(string name)
		{
			// Keresünk egy olyan elemet, amit csak ki kell választogatwass...
			for (int i = 0; i < lstAttributes.Items.Count; i++)
			{
				// Setting Selected re-enters the selection handler once, as with tags.
				if (lstAttributes.Items[i].SubItems[0].Text == name)
				{
					if (!lstAttributes.Items[i].Selected)
						lstAttributes.Items[i].Selected = true;
					lstAttributes.SelectedItems[0].EnsureVisible();
					break;
				}
			}

			// Ez alapján állítjuk be a mögöttes megfelelõjét és annak konkrét elemét...
			cachedAtt = cachedTag.GetAttribute(name);

			// Set the controls to the read data...
			cbAttrTranslatable.Checked = cachedAtt.Translatable == AttributeTranslatabilityType.yes;
			// cachedAtt is set before these writes, so the checkbox handlers see equal values and
			// leave Dirty alone; Translatable shows checked only for yes.
			cbAttrRequired.Checked = cachedAtt.Required;
			cbAttrFiltered.Checked = cachedAtt.Filtered;
		}
		
		private void cbAttrTranslatable_CheckedChanged(object sender, EventArgs e)
		{
			// Compares the box with whether the value is yes; unchecking stores no.
			if ( (cachedAtt.Translatable == AttributeTranslatabilityType.yes) == cbAttrTranslatable.Checked )
				return;

			cachedAtt.Translatable = cbAttrTranslatable.Checked ? AttributeTranslatabilityType.yes : AttributeTranslatabilityType.no;
			config.Dirty = true;

			UpdateAttributeInformation();
		}
		
		private void cbAttrRequired_CheckedChanged(object sender, EventArgs e)
		{
			if ( cachedAtt.Required == cbAttrRequired.Checked )
				return;

			cachedAtt.Required = cbAttrRequired.Checked;
			config.Dirty = true;

			UpdateAttributeInformation();
		}

		private void cbAttrFiltered_CheckedChanged(object sender, EventArgs e)
		{
			if ( cachedAtt.Filtered == cbAttrFiltered.Checked )
				return;

			cachedAtt.Filtered = cbAttrFiltered.Checked;
			config.Dirty = true;

			UpdateAttributeInformation();
		}

		private void btnAddAttr_Click(object sender, EventArgs e)
		{
			// Van-e ilyen...
			List<string> attributeNamesInList = new List<string>();
			foreach (ListViewItem item in lstAttributes.Items)
			{
				if (!attributeNamesInList.Contains(item.SubItems[0].Text))	
					attributeNamesInList.Add(item.SubItems[0].Text);
			}

			// A name already listed is neither added again nor selected.
			if (!attributeNamesInList.Contains(txtAttr.Text))
			{
				// Unlike tags, the attribute list is refreshed directly here, then the new
				// attribute is selected and loaded into cachedAtt.
				config.AddHandledAtt(cachedTag.Name, txtAttr.Text);

				// Elrakjuk...
				RefreshAttributeList();

				// Eljátszunk az ügydarabbal...
				LoadControlStatesForAttribute(txtAttr.Text);
			}

			// Runs also when the name existed, refreshing the selected row's info.
			UpdateAttributeInformation();
		}

		private void txtAttr_TextChanged(object sender, EventArgs e)
		{
			UpdateControlStates();
		}


		private void txtAttr_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r' && btnAddAttr.Enabled) {
				e.Handled = true;
				btnAddAttr_Click(null, null);
			}
		}

		private void btnClearAll_Click(object sender, EventArgs e)
		{
			// Azt akarják, hogy töröljük?
			string message = RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.ClearListConfirm.Text");
			string caption = RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.ClearListConfirm.Caption");
			// config.Clear runs only after a Yes.
			if ( MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ) {
				// Ha kérik akkor letöröljük a listát...
				config.Clear();
			}
		}

		private void btnDeleteAttr_Click(object sender, EventArgs e)
		{
			// Elmegyünk a másik metódus stílusában letöröljük ezt a rekordot és aztán frissítünk...
			config.RemoveAttribute(cachedTag.Name, lstAttributes.SelectedItems[0].SubItems[0].Text);
			// Refreshed directly after removal; cachedAtt is left as it was.
			RefreshAttributeList();
		}



		private void lstAttributes_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if ( e.Column != 0 )
				return;

			switch ( lstAttributes.Sorting )
			{
				case SortOrder.Descending:
					lstAttributes.Sorting = SortOrder.Ascending;
					(lstAttributes.ListViewItemSorter as ListSorter).SortOrder = SortOrder.Ascending;
					break;
				case SortOrder.None:
				case SortOrder.Ascending:
					lstAttributes.Sorting = SortOrder.Descending;
					(lstAttributes.ListViewItemSorter as ListSorter).SortOrder = SortOrder.Descending;
					break;
			}

			lstAttributes.Sort();
			if ( lstAttributes.SelectedItems.Count > 0 )
				lstAttributes.SelectedItems[0].EnsureVisible();
			
		}

		private void btnAttrContext_Click(object sender, EventArgs e)
		{
			XmlAttributeContextForm_v2 ic = new XmlAttributeContextForm_v2(cachedAtt.ContextType);

			// Only OK with a different context type sets Dirty and updates the attribute.
			if ( ic.ShowDialog() == DialogResult.OK )
			{
				if ( cachedAtt.ContextType == ic.ContextType )
					return;

				config.Dirty = true;
				cachedAtt.ContextType = ic.ContextType;

				UpdateAttributeInformation();
			}
		}

		private void btnAtrComment_Click(object sender, EventArgs e)
		{
			XmlAttributeCommentForm_v2 ic = new XmlAttributeCommentForm_v2(cachedAtt.CommentType);

			if ( ic.ShowDialog() == DialogResult.OK )
			{
				if ( cachedAtt.CommentType == ic.CommentType )
					return;

				config.Dirty = true;
				cachedAtt.CommentType = ic.CommentType;

				UpdateAttributeInformation();
			}
		}

		private void btnAttrNonTrans_Click(object sender, EventArgs e)
		{
			XmlAttributeNonTransForm_v2 nf = new XmlAttributeNonTransForm_v2(cachedAtt.NonTransType, cachedAtt.NonTransValues);
			// Any OK counts as a change: Dirty is set and type and values are written without
			// comparing.
			if ( nf.ShowDialog() == DialogResult.OK )
			{
				config.Dirty = true;
				cachedAtt.NonTransType = nf.NonTransType;
				cachedAtt.SetNonTransValues(nf.NonTransValues);
				UpdateAttributeInformation();
			}
		}

		private void comboFiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Feltöltjüni az aktuális tag infóit...
			if ( comboFiles.SelectedIndex < 0 || comboFiles.Items.Count == 0 || cachedTag == null )
			{
				rtbOccurrence.Text = "";
				listItems.Items.Clear();
			}
			else if ( comboFiles.SelectedIndex >= -1 && comboFiles.Items.Count > 0 )
			{
				// Fills listItems with 1 to count for this tag and file; a count of 3 gives rows
				// 1, 2 and 3, whose index is the occurrence index later passed to config.
				int count = config.GetTagOccurenceCount(cachedTag.Name, comboFiles.Text);
				listItems.Items.Clear();
				for (int i = 0; i < count; i++)
					listItems.Items.Add((i + 1).ToString());
				
				// Selecting the first row raises listItems_SelectedIndexChanged, which draws that
				// occurrence.
				if ( listItems.Items.Count > 0 )
					listItems.SelectedIndex = 0;
			}
		}

		private void listItems_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( listItems.SelectedIndex < 0 )
			{
				rtbOccurrence.Text = "";
			}
			else 
			{
				UpdateOccurencePreview();
			}
		}

		private void UpdateOccurencePreview()
		{
			// Without a tag both occurrence controls are emptied.
			if ( cachedTag == null) {
				rtbOccurrence.Text = "";
				listItems.Items.Clear();
				return;
			}

			using (new CursorChanger(Cursors.WaitCursor))
			{
				rtbOccurrence.Text = "";

				if (comboFiles.Items.Count == 0 )
					return;

				// An empty result leaves the box empty.
				string tagText = config.GetTagOccurence(cachedTag.Name, comboFiles.Text, listItems.SelectedIndex);
				// Ha nem sikerült, akkor nem alakítgatunk...
				if (tagText == "")
					return;

				// Most jöhet az a fránya parser részletröfi, amivel megkeressük, hogy melyik tag-etvesszük niksávba, hogy mennyiségi szöveget adjunk neki...
				int occ = config.GetSameOccurenceCount(cachedTag.Name, comboFiles.Text, listItems.SelectedIndex);
				// The loop below stops at the (occ + 1)-th opening tag. The inner while skips
				// matches where the name is only a prefix, when the character after '<' and the
				// name is not whitespace, '>' or '/': for tag b, '<body' is skipped, '<b>' and '<b
				// id=1>' match.
				int index = -1;

				// Azzal kezdünk, hogy keressünk a sztringben egy nyitó tag-et...
				for (int i = 0; i < occ+1; i++ )
				{
					// Tehát sok tag-ünk lehet egymás után, ráadásul SGML modul lévén lehet attributum benne is...
					while (	!Char.IsWhiteSpace(tagText[tagText.IndexOf("<" + cachedTag.Name, index + 1) + 1 + cachedTag.Name.Length]) &&
							tagText[tagText.IndexOf("<" + cachedTag.Name, index + 1) + 1 + cachedTag.Name.Length] != '>' &&
							tagText[tagText.IndexOf("<" + cachedTag.Name, index + 1) + 1 + cachedTag.Name.Length] != '/' )
						index = tagText.IndexOf("<" + cachedTag.Name, index + 1);

					// After the loop index is at '<'; it then moves one on, to the tag name's
					// first letter.
					index = tagText.IndexOf("<" + cachedTag.Name, index + 1);
				}
			
				// Megegyen azzal, amit a nyitó tag-ünk tartalmazott eddig...
				index = index + 1;

				// Ez volna az a pontos hely, amit szükséges színnel megjelölni a felhasználónak azzal az üzenízettel, hogy itten van az üggye..
				int index2 = -1;
				// The attribute name is searched after the tag name; a '<' between them means the
				// match belongs to a later tag, so no attribute is highlighted.
				if (cachedAtt != null && cachedAtt.Name != null )
					index2 = tagText.IndexOf(cachedAtt.Name, index +1);

				// Ezt célszerû ilyen furán betájolni...
				for (int i = index; i < index2; i++)
				{
					if ( tagText[i] == '<' )
					{
						index2 = -1;
						break;
					}
				}

				// Elsősorban string-ekkel dolgozunk
				rtbOccurrence.SelectionColor = Color.Black;
				// The box was cleared above, so each SelectedText write appends in the colour set
				// just before it: black up to and including '<', the tag name red, then the rest.
				rtbOccurrence.SelectedText = tagText.Substring(0, index);	// pontosabban a tag-et is odaadva, de nekünk egyelõre a tag nem hangsúlyos...
			
				rtbOccurrence.SelectionColor = Color.Red;
				rtbOccurrence.SelectedText = tagText.Substring(index, cachedTag.Name.Length);

				// Pont ha a kijelölendő rész nincs definiálva, akkor nem akarjuk...
				if ( index2 == -1 )
				{
					rtbOccurrence.SelectionColor = Color.Black;
					rtbOccurrence.SelectedText = tagText.Substring(index + cachedTag.Name.Length);
				}
				else
				{
					// Ha viszont pont ez a szokásos...
					rtbOccurrence.SelectionColor = Color.Black;
					// For '<p><b id=1>x</b>', tag b, attribute id and occ 0: index is 4 and index2
					// is 6, giving '<p><' black, 'b' red, ' ' black (length 6 - 4 - 1 = 1), 'id'
					// green and '=1>x</b>' black.
					rtbOccurrence.SelectedText = tagText.Substring(index+cachedTag.Name.Length, index2-index-cachedTag.Name.Length);

					rtbOccurrence.SelectionColor = Color.Green;
					rtbOccurrence.SelectedText = tagText.Substring(index2, cachedAtt.Name.Length);

					rtbOccurrence.SelectionColor = Color.Black;
					rtbOccurrence.SelectedText = tagText.Substring(index2 + cachedAtt.Name.Length);
				}
			
				// Scrollozunk is rá...
				rtbOccurrence.Select(index, 0);
				// The caret sits on the tag name so the box scrolls to it.
				rtbOccurrence.ScrollToCaret();
			}
		}

		private void listEntityGroupes_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// The first group cannot be unchecked; its new state is forced back to checked before
			// config is updated.
			if ( e.Index == 0 )
				e.NewValue = CheckState.Checked;

			// An indeterminate state reaches neither branch.
			switch(e.NewValue)
			{
				case CheckState.Checked:
					config.AddSupportedEntityGroup((XmlEntityGroupes)listEntityGroupes.Items[e.Index].Tag);
					break;
				case CheckState.Unchecked:
					config.RemoveSupportedEntityGroup((XmlEntityGroupes)listEntityGroupes.Items[e.Index].Tag);
					break;
			}
		}

		private void listEntityGroupes_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A click works as a toggle: the row is deselected at once and its check flips, which
			// goes through listEntityGroupes_ItemCheck.
			if (listEntityGroupes.SelectedItems.Count > 0)
			{
				foreach (ListViewItem item in listEntityGroupes.SelectedItems)
				{
					item.Selected = false;
					item.Checked = (!item.Checked);
				}
			}
		}

		private void listCustomEntities_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The editor boxes keep their text when the selection is cleared.
			if (listCustomEntities.SelectedIndices.Count > 0)
				LoadControlStatesForEntity(listCustomEntities.SelectedItems[0].SubItems[0].Text);

			UpdateControlStates();
		}

		private void LoadControlStatesForEntity(string entname)
		{
			// An unknown name leaves the editor unchanged.
			XmlEntity_v2 ent = config.GetCustomEntity(entname);
			if ( ent != null )
			{
				textEntity.Text = ent.Name;

				switch(ent.Type)
				{
					case EntityRepresentationType.RentaZoTag:
						radioEntityTag.Checked = true;
						break;
					case EntityRepresentationType.InlineTag:
						radioEntityInline.Checked = true;
						break;
					case EntityRepresentationType.Character:
						radioEntityChar.Checked = true;
						break;
					default:
						break;
				}

				// A positive code fills both boxes, zero or less empties them; the code box ends
				// up with the decimal code because it is written last.
				textCharacter.Text = ent.Character > 0 ? ((char)ent.Character).ToString() : "";
				textUnicode.Text = ent.Character  > 0 ? ent.Character.ToString() : "";
			}
		}

		private void textEntity_TextChanged(object sender, EventArgs e)
		{
			UpdateControlStates();
		}

		private void textUnicode_TextChanged(object sender, EventArgs e)
		{
			// Invalid input and a bare x both give no positive code, which empties the character
			// box.
			int value = GetCodeFromUncodeTextBox(textUnicode.Text);
			if (  value > 0 )
				textCharacter.Text = ((char)value).ToString();
			else
				textCharacter.Text = "";
						
			UpdateControlStates();
		}

		private int GetCodeFromUncodeTextBox(string text)
		{
			// Returns -1 for empty text. A leading x or X means hex, a leading digit decimal,
			// anything else is an error. With textUnicode limited to five characters the largest
			// values are 99999 and xFFFF = 65535, so the int cannot overflow.
			int value = -1;

			if (text.Length > 0)
			{
				if ( Char.ToUpper(text[0]) == 'X')
				{				
					value = 0;
					// Each hex digit multiplies by 16 and adds; x41 gives 4 * 16 + 1 = 65 and a
					// bare x gives 0.
					for (int i = 1; i<text.Length; i++)
					{
						if ( Char.IsDigit(text[i]) || Char.ToUpper(text[i]) == 'A' || Char.ToUpper(text[i]) == 'B' || Char.ToUpper(text[i]) == 'C' || Char.ToUpper(text[i]) == 'D' || Char.ToUpper(text[i]) == 'E' || Char.ToUpper(text[i]) == 'F' )
						{
							value *= 16;
							if (Char.IsDigit(text[i]))
							{
								value += text[i] - '0';
							}
							else
							{
								// Letters A to F add 10 to 15.
								value += 10 + (Char.ToUpper(text[i]) - 'A');
							}
						}
						else
						{
							// Any other character shows an error box and returns -1 at once.
							MessageBox.Show(this, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.InvalidCodeFormat"), AppDefines.AppName, MessageBoxButtons.OK , MessageBoxIcon.Error);
							return -1;
						}
					}
				}

				else if (Char.IsDigit(text[0]))
				{
					value = 0;
					// Decimal: 123 builds up as 1, 12, 123.
					for (int i = 0; i<text.Length; i++)
					{
						if (Char.IsDigit(text[i]))
							value = value*10 + (text[i]-'0');
						else
						{
							MessageBox.Show(this, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.InvalidCodeFormat"), AppDefines.AppName, MessageBoxButtons.OK , MessageBoxIcon.Error);
							return -1;
						}
					}
				}
				else
				{
					// The literal -1 is taken silently as the no-code value; other text shows an
					// error.
					if (text != "-1")
						MessageBox.Show(this, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.InvalidCodeFormat"), AppDefines.AppName, MessageBoxButtons.OK , MessageBoxIcon.Error);
					return -1;
				}
			}
			return value;
		}

		private void textCharacter_TextChanged(object sender, EventArgs e)
		{
			// Clearing the code box only when this box has focus matters: typing x into the code
			// box empties the character box through textUnicode_TextChanged, and this handler must
			// then leave the x alone.
			if ( textCharacter.Text.Length > 0)
			{
				// Keeps the code box's notation: for A it writes x41 when the box starts with x,
				// else 65.
				bool isInHex = (textUnicode.Text.Trim().Length > 0 && textUnicode.Text.ToUpper().Trim()[0] == 'X');

				if (isInHex )
					textUnicode.Text = "x" + ToHex(textCharacter.Text[0]);
				else                
					textUnicode.Text = (int)textCharacter.Text[0] + "";
			}
			else if ( textCharacter.Focused )
				textUnicode.Text = "";

			UpdateControlStates();
		}

		private string ToHex(int num)
		{
			// Lower-case hex without padding, highest digit first; 0 or less gives an empty
			// string. For 233: remainder 9, quotient 14, then e, so e9.
			string ret = "";
			while(num > 0)
			{
				int rem = num%16;
				num = num/16;
				switch(rem)
				{
					case 15:
						ret = "f" + ret;
						break;
					case 14:
						ret = "e" + ret;
						break;
					case 13:
						ret = "d" + ret;
						break;
					case 12:
						ret = "c" + ret;
						break;
					case 11:
						ret = "b" + ret;
						break;
					case 10:
						ret = "a" + ret;
						break;
					default:
						ret = rem + ret;
						break;
				}
			}
			return ret;
		}

		private void radioEntityChar_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControlStates();
		}

		private void radioEntityTag_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControlStates();
		}

		private void radioEntityInline_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControlStates();
		}

		private void btnPopulateCustomEntites_Click(object sender, EventArgs e)
		{
			using (new CursorChanger(Cursors.WaitCursor))
			{
				// Az aktuális táglista frissítése
				RefreshEntityList();
				// Entity lists are read from the sample files behind a progress form first.
				config.PopulateEntityListFromSampleFiles();
			}
		}

		private void btnRemoveCustom_Click(object sender, EventArgs e)
		{
			// Only config changes; no row is removed here.
			if ( listCustomEntities.SelectedItems.Count > 0 )
				config.RemoveEntity(listCustomEntities.SelectedItems[0].SubItems[0].Text);
		}

		private void btnAddCustom_Click(object sender, EventArgs e)
		{
            // A name already listed is edited in place: Dirty is set, the type comes from the
            // radio buttons, the code changes only for Character, and the row's columns are
            // rewritten directly.
            foreach (ListViewItem item in listCustomEntities.Items)
			{
				if ( item.SubItems[0].Text == textEntity.Text )
				{
					config.Dirty = true;
					XmlEntity_v2 ent = config.GetCustomEntity(textEntity.Text);
					if (radioEntityChar.Checked)
					{
						ent.Character = GetCodeFromUncodeTextBox(textUnicode.Text);
						ent.Type = EntityRepresentationType.Character;
					}
					else if ( radioEntityInline.Checked )
					{
						ent.Type = EntityRepresentationType.InlineTag;
					}
					else if ( radioEntityTag.Checked )
					{
						ent.Type = EntityRepresentationType.RentaZoTag;
					}
                    
					item.SubItems[1].Text = ent.GetInfo();
                    item.SubItems[2].Text = ((char)ent.Character).ToString();
                    item.SubItems[3].Text = ent.Character.ToString();

					return;
				}
			}

			// New entities default to the RentaZo tag type; the code is parsed even for tag types,
			// where an empty box gives -1.
			EntityRepresentationType type = EntityRepresentationType.RentaZoTag;
			if (radioEntityChar.Checked)
				type = EntityRepresentationType.Character;
			else if ( radioEntityInline.Checked )
				type = EntityRepresentationType.InlineTag;
			else if ( radioEntityTag.Checked )
				type = EntityRepresentationType.RentaZoTag;
			// No row is added here; listCustomEntities gets rows only from
			// HandleEntityListChangedEvent.
			config.AddHandledEntity(textEntity.Text, type, GetCodeFromUncodeTextBox(textUnicode.Text));
		}

		#endregion Methods

		/// <summary>
		/// Needs config to be set.
		/// </summary>
		public  bool Dirty { get { return config.Dirty; }}
		#region ConverterConfiguratorControlBase members

		internal void PrepareForSaveConfigration()
		{
			// Inconsistent entities are only shown in a dialog; saving is not blocked here.
			if (!config.CheckEntityConsistency ())
			{
				List<XmlEntity_v2> enlist = config.GetInconsistentEntities();
				InconsistentEntitiesAnounceForm form = new InconsistentEntitiesAnounceForm(enlist);
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Loads the options from the given documentconverter.
		/// </summary>
		public override void LoadOptionsFromConverter(IDocumentConverter documentConverter)
		{
			// Copies into the existing config object, so its event subscriptions stay in place;
			// Dirty is not cleared.
			config.CopyData ( documentConverter.Configuration );
			LoadDataFromConfiguration();
		}

		public override void LoadOptionsFromFile(string configstring)
		{
			XmlFilterConfiguration_v2 newconfig = XmlFilterConfiguration_v2.LoadFromString(configstring);
			// A null result leaves config unchanged, and the controls are reloaded from it anyway.
			if (newconfig != null)
                config.CopyData(newconfig);
			LoadDataFromConfiguration();
		}

		public override string SaveOptionsToFile()
		{
			StringBuilder sb = new StringBuilder();
			config.Save(sb);
			return sb.ToString();
		}

		public override string AutomaticSelectedPath
		{
			get
			{
				return autopath;
			}
		}

		public void SetAutomaticSelecetdPath()
		{
			// Uses the current configuration's name; config must be set.
			autopath = XmlFilterConfiguration_v2.GetConfigurationPath(this.config.Name);
		}

		private void cbPlaceholder_CheckedChanged(object sender, EventArgs e)
		{
			// Same compare-then-write pattern as the other tag boxes.
			if (cachedTag.Placeholder == cbPlaceholder.Checked)
				return;

			// Update dirty bit and cache....
			cachedTag.Placeholder = cbPlaceholder.Checked;
			config.Dirty = true;

			UpdateControlStates();
			UpdateTagInformation();
		}

		#endregion

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			using (new CursorChanger(Cursors.WaitCursor))
			{
					// Index 2 is the tags and attributes page; each switch to it rereads the tag
					// lists behind a progress form.
					if ( tabControl.SelectedIndex == 2 )
						RefreshConfigTagList();
			}
		}

		private void RefreshConfigTagList()
		{
			// The form runs the given worker with its maximum from config; a Cancel result shows
			// an interrupted notice.
			TaglistUpdateProcessForm wf = new TaglistUpdateProcessForm(bgwReadTagLists);
			wf.MaxProgress = config.GetTagListUpdateMaxProgress();
			if (wf.ShowDialogWithBackGroundProcess() == DialogResult.Cancel)
				MessageBox.Show(ParentForm, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlConfiguratorControl.ReadTagListsInterrupted.Text"), RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlConfiguratorControl.ParsingInterrupted.Caption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void RefreshEntityList()
		{
            TaglistUpdateProcessForm wf = new TaglistUpdateProcessForm(bgwReadEntityLists);
			// Uses the tag scan's progress maximum.
			wf.MaxProgress = config.GetTagListUpdateMaxProgress();
			if (wf.ShowDialogWithBackGroundProcess() == DialogResult.Cancel)
				MessageBox.Show(ParentForm, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlConfiguratorControl.ReadEntyListsInterrupted.Text"), RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlConfiguratorControl.ParsingInterrupted.Caption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void bgwReadTagLists_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread; the as cast passes null for any argument that is not a
			// TaglistUpdateProcessForm.
			config.ReadTagLists(e.Argument as TaglistUpdateProcessForm);
		}

		private void bgwReadEntityLists_DoWork(object sender, DoWorkEventArgs e)
		{
			config.ReadEntityLists(e.Argument as TaglistUpdateProcessForm);
		}
    
		/// <summary>
		/// Osztály a ListView-k sorbarakogatások végzõcme...
		/// </summary>
		private class ListSorter : IComparer
		{
			#region Member variables

			/// <summary>
			/// Jelenlegi rendezési algoritmus
			/// </summary>
			SortOrder so = SortOrder.Ascending;

			#endregion Member variables

			#region Properties

			/// <summary>
			/// Jelenlegi rendezési algorimus.
			/// </summary>
			public SortOrder SortOrder
			{
				get { return so; }
				set { so = value; }
			}

			#endregion Properties
			
			/// <summary>
			/// Rendezés első sor elemé szerint.
			/// </summary>
			/// <param name="x">Hasonlítandó elem.</param>
			/// <param name="y">Hasonlítandó elem.</param>
			/// <returns>Azt a számot, hogy melyik a magasabb/alsóbb rendszámú.</returns>
			public int Compare(object x, object y)
			{
				// Nekem csak stringeket szoktam tologatni, így azzal foglalkozom...

				ListViewItem lvix = (ListViewItem)x;
				ListViewItem lviy = (ListViewItem)y;

				// Only the name column counts, compared with culture-sensitive, case-sensitive
				// String.Compare; descending negates the result.
				int retval = String.Compare(lvix.SubItems[0].Text, lviy.SubItems[0].Text);

				switch(so)
				{
					// None sorts like ascending.
					case SortOrder.None:
					case SortOrder.Ascending:
						return retval;

					case SortOrder.Descending:
						return -retval;
				}
				return 0;
			}
		}
	}
}
