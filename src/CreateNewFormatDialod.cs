/*
 * Collects a name for a new XML format and a choice between starting from scratch and copying a
 * stored format picked from a list. The constructor fills the list with each stored
 * configuration's name and DTD, then sets the initial control states. Every change to the name,
 * the radio buttons or the selection re-runs the same check. That check enables OK only for a
 * non-empty name that no listed format already uses, plus a selected row when copying. OK opens
 * XmlFilterConfiguratForm, owned by this dialog's owner, and closes this dialog once that form
 * returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using RentaZo.Common.Localizer;
using RentaZo.Common;
using System.Collections.Generic;

namespace RentaZo.DocConverters.XML
{
    /// <summary>
    /// Dialog for creating a new XML format.
    /// </summary>
    public class CreateNewFormatDialod : System.Windows.Forms.Form
    { 
        #region Components declaration
        private System.Windows.Forms.Label lbFormatName;
        private System.Windows.Forms.TextBox tbFormatName;
        private System.Windows.Forms.RadioButton rbScratch;
        private System.Windows.Forms.GroupBox gbFormatSettings;
        private System.Windows.Forms.RadioButton rbCopy;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.GroupBox gbCreationSettings;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Subitem 0 of each row holds the format name, and both UpdateControlStates and
        /// btnOk_Click read names from it.
        /// </summary>
        private System.Windows.Forms.ListView listFormats;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnHelp;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion      // Components declaration

        #region Component designer
        private void InitializeComponent()
        {
            this.lbFormatName = new System.Windows.Forms.Label();
            this.tbFormatName = new System.Windows.Forms.TextBox();
            this.rbScratch = new System.Windows.Forms.RadioButton();
            this.gbFormatSettings = new System.Windows.Forms.GroupBox();
            this.rbCopy = new System.Windows.Forms.RadioButton();
            this.listFormats = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.gbCreationSettings = new System.Windows.Forms.GroupBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.gbFormatSettings.SuspendLayout();
            this.gbCreationSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbFormatName
            // 
            this.lbFormatName.Location = new System.Drawing.Point(16, 24);
            this.lbFormatName.Name = "lbFormatName";
            this.lbFormatName.Size = new System.Drawing.Size(112, 20);
            this.lbFormatName.TabIndex = 0;
            this.lbFormatName.Text = "Format &name";
            // 
            // tbFormatName
            // 
            this.tbFormatName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFormatName.Location = new System.Drawing.Point(120, 20);
            this.tbFormatName.Name = "tbFormatName";
            this.tbFormatName.Size = new System.Drawing.Size(308, 20);
            this.tbFormatName.TabIndex = 0;
            this.tbFormatName.TextChanged += new System.EventHandler(this.tbFormatName_TextChanged);
            // 
            // rbScratch
            // 
            this.rbScratch.Checked = true;
            this.rbScratch.Location = new System.Drawing.Point(8, 20);
            this.rbScratch.Name = "rbScratch";
            this.rbScratch.Size = new System.Drawing.Size(304, 24);
            this.rbScratch.TabIndex = 0;
            this.rbScratch.TabStop = true;
            this.rbScratch.Text = "Create from &scratch";
            this.rbScratch.CheckedChanged += new System.EventHandler(this.rbScratch_CheckedChanged);
            // 
            // gbFormatSettings
            // 
            this.gbFormatSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFormatSettings.Controls.Add(this.tbFormatName);
            this.gbFormatSettings.Location = new System.Drawing.Point(8, 4);
            this.gbFormatSettings.Name = "gbFormatSettings";
            this.gbFormatSettings.Size = new System.Drawing.Size(436, 54);
            this.gbFormatSettings.TabIndex = 0;
            this.gbFormatSettings.TabStop = false;
            this.gbFormatSettings.Text = "Format settings";
            // 
            // rbCopy
            // 
            this.rbCopy.Location = new System.Drawing.Point(8, 44);
            this.rbCopy.Name = "rbCopy";
            this.rbCopy.Size = new System.Drawing.Size(304, 24);
            this.rbCopy.TabIndex = 1;
            this.rbCopy.Text = "Copy &existing format";
            this.rbCopy.CheckedChanged += new System.EventHandler(this.rbCopy_CheckedChanged);
            // 
            // listFormats
            // 
            this.listFormats.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listFormats.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                           this.columnHeader1,
                                                                                           this.columnHeader2});
            this.listFormats.FullRowSelect = true;
            this.listFormats.HideSelection = false;
            this.listFormats.Location = new System.Drawing.Point(12, 74);
            this.listFormats.MultiSelect = false;
            this.listFormats.Name = "listFormats";
            this.listFormats.Size = new System.Drawing.Size(420, 171);
            this.listFormats.TabIndex = 2;
            this.listFormats.UseCompatibleStateImageBehavior = false;
            this.listFormats.View = System.Windows.Forms.View.Details;
            this.listFormats.SelectedIndexChanged += new System.EventHandler(this.listFormats_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 138;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Associated DTD";
            this.columnHeader2.Width = 277;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(268, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(176, 324);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(86, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbCreationSettings
            // 
            this.gbCreationSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCreationSettings.Controls.Add(this.rbScratch);
            this.gbCreationSettings.Controls.Add(this.rbCopy);
            this.gbCreationSettings.Controls.Add(this.listFormats);
            this.gbCreationSettings.Location = new System.Drawing.Point(8, 64);
            this.gbCreationSettings.Name = "gbCreationSettings";
            this.gbCreationSettings.Size = new System.Drawing.Size(436, 251);
            this.gbCreationSettings.TabIndex = 1;
            this.gbCreationSettings.TabStop = false;
            this.gbCreationSettings.Text = "Creation settings";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(360, 324);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(86, 23);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "&Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // CreateNewFormatDialod
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(452, 354);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lbFormatName);
            this.Controls.Add(this.gbFormatSettings);
            this.Controls.Add(this.gbCreationSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateNewFormatDialod";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create new XML format";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CreateNewFormatDialod_KeyDown);
            this.gbFormatSettings.ResumeLayout(false);
            this.gbFormatSettings.PerformLayout();
            this.gbCreationSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Construction
        public CreateNewFormatDialod()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            // Localization
            ControlLocalizer.Instance.SetAllTexts(Assembly.GetExecutingAssembly(), this);


            // The list must be filled before UpdateControlStates runs, because the uniqueness
            // check reads the existing names from the list rows.
            SetConfigurationList();

            // The name starts empty and scratch starts checked, so OK starts disabled and the list
            // starts unusable.
            this.UpdateControlStates();
        }
        #endregion

        private void SetConfigurationList()
        {
            List<XmlFilterConfiguration_v2> configs =
                XmlFilterConfiguration_v2.GetFilterConfigurations();
            foreach (XmlFilterConfiguration_v2 cnf in configs)
            {
                // One row is added per stored configuration, in the order GetFilterConfigurations
                // returns them, with the name first and then DtdName.
                this.listFormats.Items.Add(new ListViewItem
                    (new string[] { cnf.Name, cnf.DtdName }));
            }

        }

        #region Private methods
        private void UpdateControlStates()
        {
            bool enableoverall = true;
            // Any single character is enough here, including a space.
            if (tbFormatName.Text.Length <= 0)
            {
                enableoverall = false;
            }

            // List.Contains compares case-sensitively and exactly. With "DocBook" listed,
            // "docbook" and " DocBook" both count as new names.
            List<string> existingnames = new List<string>();
            for (int i = 0; i < listFormats.Items.Count; i++)
            {
                existingnames.Add(this.listFormats.Items[i].SubItems[0].Text);
            }
            if (existingnames.Contains(this.tbFormatName.Text))
            {
                enableoverall = false;
            }

            // The selection only matters in copy mode. A scratch format with a fresh name enables
            // OK whatever row is selected.
            if (rbCopy.Checked)
            {
                if (listFormats.SelectedItems.Count <= 0)
                {
                    enableoverall = false;
                }
            }

            btnOk.Enabled = enableoverall;
            // The list accepts input only in copy mode. A row selected earlier stays selected
            // while the list is disabled.
            listFormats.Enabled = rbCopy.Checked;

        }
        #endregion

        #region EventHandlers
        private void btnHelp_Click(object sender, EventArgs e)
        {
            RentaZo.Common.HelpHelper.ShowHelp(AppDefines.HelpFileName, "en_0097_XMLformats.html"); 
        }

        /// <summary>
        /// KeyPreview is true in the designer code, so F1 reaches this handler even while a child
        /// control has focus.
        /// </summary>
        private void CreateNewFormatDialod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F1)
            {
                this.btnHelp_Click(null, null);
            }
        }

        // dispose
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// These four handlers all re-run UpdateControlStates, so the OK state always matches the
        /// current name, mode and selection.
        /// </summary>
        private void tbFormatName_TextChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void rbScratch_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void rbCopy_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void listFormats_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        /// <summary>
        /// This button has no designer DialogResult, so the dialog stays open until Close below.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.rbScratch.Checked)
            {
                XmlFilterConfiguratForm xmlconffrm = new XmlFilterConfiguratForm(this.tbFormatName.Text);
                // The configurator shares this dialog's owner, so it remains parented to the
                // opening window when this dialog closes afterwards.
                xmlconffrm.ShowDialog(this.Owner);           
                xmlconffrm.Dispose();
            }
            else
            {
                // SelectedItems[0] exists here because UpdateControlStates keeps OK disabled in
                // copy mode until a row is selected.
                XmlFilterConfiguratForm xmlconffrm = new XmlFilterConfiguratForm(this.tbFormatName.Text, this.listFormats.SelectedItems[0].SubItems[0].Text);
                xmlconffrm.ShowDialog(this.Owner);           
                xmlconffrm.Dispose();
            }
            // This runs after the configurator returns, whether that form was saved or cancelled.
            this.Close();
        }
        #endregion
    }

}
