/*
 * A dialog for choosing one of three conditions on an attribute and editing the list of values
 * that condition tests. The caller passes the current condition and values to the constructor,
 * shows the dialog, and on OK reads NonTransType and NonTransValues back. The text box with its
 * add and delete buttons keeps the list free of duplicates. UpdateControlStates enables each
 * button only when it has something to act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using RentaZo.Common;
using RentaZo.DocConverters.PlainText;
using System.Drawing;
using System.Reflection;
using RentaZo.Common.Localizer;

namespace RentaZo.DocConverters.XML
{
    public class XmlAttributeNonTransForm_v2 : System.Windows.Forms.Form
    {
        public XmlAttributeNonTransForm_v2(AttributeNontranslatebleTypeForTag nontranstype, string[] values)
        {
            this.InitializeComponent();
            RentaZo.Common.Localizer.ControlLocalizer.Instance.SetAllTexts(System.Reflection.Assembly.GetExecutingAssembly(), this);

            this.toolTip1.SetToolTip(this.btnAddValue, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlAttributeNonTransForm.AddAttrValue"));
            this.toolTip1.SetToolTip(this.btnDeleteValue, RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlAttributeNonTransForm.DeleteAttrValue"));

            // Exactly one button is checked for each of the three known values; for any other
            // value none is checked, and NonTransType then reports None. The button labelled Do
            // not import if... maps to NonTransIfSpecified, and Import only if... maps to
            // NonTransIfNotSpecified.
            rbInOnTheList.Checked = nontranstype == AttributeNontranslatebleTypeForTag.NonTransIfSpecified;
            rbIsNotOnTheList.Checked = nontranstype == AttributeNontranslatebleTypeForTag.NonTransIfNotSpecified;
            rbNone.Checked = nontranstype == AttributeNontranslatebleTypeForTag.None;

            // values must not be null. Duplicates are dropped, and because the list box is sorted
            // the values appear in alphabetical order, not in the order given.
            foreach (string value in values)
            {
                if (!this.listValues.Items.Contains(value))
                {
                    this.listValues.Items.Add(value);
                }
            }
            UpdateControlStates();
        }

        public AttributeNontranslatebleTypeForTag NonTransType
        {
            get
            {
                // The checks run in the order None, Import only if..., Do not import if...; when
                // no button is checked the result is None.
                if (this.rbNone.Checked)
                {
                    return AttributeNontranslatebleTypeForTag.None;
                }
                else if (this.rbIsNotOnTheList.Checked)
                {
                    return AttributeNontranslatebleTypeForTag.NonTransIfNotSpecified;
                }
                else if (this.rbInOnTheList.Checked)
                {
                    return AttributeNontranslatebleTypeForTag.NonTransIfSpecified;
                }
                return AttributeNontranslatebleTypeForTag.None;
            }
        }

        public string[] NonTransValues
        {
            get
            {
                // Rebuilt on each read from the list box in its sorted order, dropping repeats by
                // their text.
                List<string> vals = new List<string>();
                foreach (object item in this.listValues.Items)
                {
                    if (!vals.Contains(item.ToString()))
                    {
                        vals.Add(item.ToString());
                    }
                }
                return vals.ToArray();
            }
        }

        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void UpdateControlStates()
        {
            // Add needs non-empty text and Delete needs a selection; both the text-change and
            // selection-change handlers call this.
            this.btnAddValue.Enabled = tbValue.Text.Length > 0;
            this.btnDeleteValue.Enabled = listValues.SelectedIndex >= 0;
        }

        private void listValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void btnAddValue_Click(object sender, EventArgs e)
        {
            // An equal value already in the list (ordinal, case-sensitive) is selected instead of
            // being added again.
            for(int i = 0; i < listValues.Items.Count ; i++)
            {
                if (listValues.Items[i] as String == tbValue.Text)
                {
                    listValues.SelectedIndex = i;
                    return;
                }
            }

            this.listValues.Items.Add(this.tbValue.Text);

            // Because the list is sorted, the new item's index is not known after Add, so it is
            // found again by text. Selecting it raises SelectedIndexChanged, which enables Delete.
            for (int i = 0; i < listValues.Items.Count; i++)
            {
                if (listValues.Items[i] as String == tbValue.Text)
                {
                    listValues.SelectedIndex = i;
                }
            }
        }

        private void btnDeleteValue_Click(object sender, EventArgs e)
        {
            // Delete is enabled only while an item is selected.
            this.listValues.Items.Remove(this.listValues.SelectedItem);
        }

        private void tbValue_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter goes to the text box instead of the OK button while there is a value to add.
            if (e.KeyCode == Keys.Enter && this.btnAddValue.Enabled)
                e.IsInputKey = true;
        }

        private void tbValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the text box adds the value when Add is enabled, and the key press is
            // marked handled.
            if (e.KeyChar == '\r' && this.btnAddValue.Enabled)
            {
                e.Handled = true;
                this.btnAddValue_Click(null, null);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( this.components != null )
                    this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XmlAttributeNonTransForm_v2));
            this.gbTypes = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.horizontalLine1 = new RentaZo.Common.HorizontalLine();
            this.label1 = new System.Windows.Forms.Label();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.rbIsNotOnTheList = new System.Windows.Forms.RadioButton();
            this.rbInOnTheList = new System.Windows.Forms.RadioButton();
            this.gbValues = new System.Windows.Forms.GroupBox();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.btnDeleteValue = new System.Windows.Forms.Button();
            this.btnAddValue = new System.Windows.Forms.Button();
            this.listValues = new System.Windows.Forms.ListBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbTypes.SuspendLayout();
            this.gbValues.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbTypes
            // 
            this.gbTypes.Controls.Add(this.label3);
            this.gbTypes.Controls.Add(this.label2);
            this.gbTypes.Controls.Add(this.label4);
            this.gbTypes.Controls.Add(this.horizontalLine1);
            this.gbTypes.Controls.Add(this.label1);
            this.gbTypes.Controls.Add(this.rbNone);
            this.gbTypes.Controls.Add(this.rbIsNotOnTheList);
            this.gbTypes.Controls.Add(this.rbInOnTheList);
            this.gbTypes.Location = new System.Drawing.Point(8, 3);
            this.gbTypes.Name = "gbTypes";
            this.gbTypes.Size = new System.Drawing.Size(504, 249);
            this.gbTypes.TabIndex = 0;
            this.gbTypes.TabStop = false;
            this.gbTypes.Text = "Condition type";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(24, 212);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(472, 32);
            this.label3.TabIndex = 7;
            this.label3.Text = "The tag\'s children will only be imported if the attribute\'s value is one of the i" +
                "tems in the list below.";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(24, 156);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(472, 32);
            this.label2.TabIndex = 5;
            this.label2.Text = "The tag\'s children will not be imported if the attribute\'s value is one of the it" +
                "ems in the list below.";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(24, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(472, 32);
            this.label4.TabIndex = 3;
            this.label4.Text = "The attribute\'s value does not affect the import of the tag\'s children.";
            // 
            // horizontalLine1
            // 
            this.horizontalLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.horizontalLine1.Location = new System.Drawing.Point(8, 68);
            this.horizontalLine1.Name = "horizontalLine1";
            this.horizontalLine1.Size = new System.Drawing.Size(488, 8);
            this.horizontalLine1.TabIndex = 1;
            this.horizontalLine1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(488, 48);
            this.label1.TabIndex = 0;
            this.label1.Text = "Here you can set conditions for RentaZo to exclude the tag\'s children from the impo" +
                "rt based on the attribute\'s value.";
            // 
            // rbNone
            // 
            this.rbNone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbNone.Location = new System.Drawing.Point(8, 80);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(488, 20);
            this.rbNone.TabIndex = 2;
            this.rbNone.TabStop = true;
            this.rbNone.Text = "&No condition";
            this.rbNone.UseVisualStyleBackColor = true;
            // 
            // rbIsNotOnTheList
            // 
            this.rbIsNotOnTheList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbIsNotOnTheList.Location = new System.Drawing.Point(8, 188);
            this.rbIsNotOnTheList.Name = "rbIsNotOnTheList";
            this.rbIsNotOnTheList.Size = new System.Drawing.Size(488, 24);
            this.rbIsNotOnTheList.TabIndex = 6;
            this.rbIsNotOnTheList.TabStop = true;
            this.rbIsNotOnTheList.Text = "&Import only if...";
            this.rbIsNotOnTheList.UseVisualStyleBackColor = true;
            // 
            // rbInOnTheList
            // 
            this.rbInOnTheList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbInOnTheList.Location = new System.Drawing.Point(8, 132);
            this.rbInOnTheList.Name = "rbInOnTheList";
            this.rbInOnTheList.Size = new System.Drawing.Size(488, 24);
            this.rbInOnTheList.TabIndex = 4;
            this.rbInOnTheList.TabStop = true;
            this.rbInOnTheList.Text = "&Do not import if...";
            this.rbInOnTheList.UseVisualStyleBackColor = true;
            // 
            // gbValues
            // 
            this.gbValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbValues.Controls.Add(this.tbValue);
            this.gbValues.Controls.Add(this.btnDeleteValue);
            this.gbValues.Controls.Add(this.btnAddValue);
            this.gbValues.Controls.Add(this.listValues);
            this.gbValues.Location = new System.Drawing.Point(8, 259);
            this.gbValues.Name = "gbValues";
            this.gbValues.Size = new System.Drawing.Size(504, 156);
            this.gbValues.TabIndex = 1;
            this.gbValues.TabStop = false;
            this.gbValues.Text = "Values";
            // 
            // tbValue
            // 
            this.tbValue.Location = new System.Drawing.Point(8, 128);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(446, 20);
            this.tbValue.TabIndex = 1;
            this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
            this.tbValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbValue_KeyPress);
            this.tbValue.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbValue_PreviewKeyDown);
            // 
            // btnDeleteValue
            // 
            this.btnDeleteValue.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteValue.Image")));
            this.btnDeleteValue.Location = new System.Drawing.Point(476, 128);
            this.btnDeleteValue.Name = "btnDeleteValue";
            this.btnDeleteValue.Size = new System.Drawing.Size(20, 20);
            this.btnDeleteValue.TabIndex = 3;
            this.btnDeleteValue.UseVisualStyleBackColor = true;
            this.btnDeleteValue.Click += new System.EventHandler(this.btnDeleteValue_Click);
            // 
            // btnAddValue
            // 
            this.btnAddValue.Image = ((System.Drawing.Image)(resources.GetObject("btnAddValue.Image")));
            this.btnAddValue.Location = new System.Drawing.Point(454, 128);
            this.btnAddValue.Name = "btnAddValue";
            this.btnAddValue.Size = new System.Drawing.Size(20, 20);
            this.btnAddValue.TabIndex = 2;
            this.btnAddValue.UseVisualStyleBackColor = true;
            this.btnAddValue.Click += new System.EventHandler(this.btnAddValue_Click);
            // 
            // listValues
            // 
            this.listValues.FormattingEnabled = true;
            this.listValues.Location = new System.Drawing.Point(8, 16);
            this.listValues.Name = "listValues";
            this.listValues.Size = new System.Drawing.Size(488, 108);
            this.listValues.Sorted = true;
            this.listValues.TabIndex = 0;
            this.listValues.SelectedIndexChanged += new System.EventHandler(this.listValues_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(436, 423);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(355, 423);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // XmlAttributeNonTransForm_v2
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(518, 453);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbValues);
            this.Controls.Add(this.gbTypes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XmlAttributeNonTransForm_v2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Non-translation settings for attribute";
            this.gbTypes.ResumeLayout(false);
            this.gbValues.ResumeLayout(false);
            this.gbValues.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbTypes;
        private System.Windows.Forms.RadioButton rbIsNotOnTheList;
        private System.Windows.Forms.RadioButton rbInOnTheList;
        private System.Windows.Forms.GroupBox gbValues;
        private System.Windows.Forms.ListBox listValues;
        private System.Windows.Forms.TextBox tbValue;
        private System.Windows.Forms.Button btnDeleteValue;
        private System.Windows.Forms.Button btnAddValue;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.RadioButton rbNone;
        private HorizontalLine horizontalLine1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
