/*
 * Hosts the XML configurator control in a fixed-size dialog with OK, Cancel and Help buttons. The
 * constructor that is used decides what the control starts from: nothing, the named configuration,
 * or a copy of another configuration saved under a new name. OK has the control prepare and then
 * save its settings, and the dialog closes with OK through the button's designer DialogResult.
 * Cancel asks for confirmation only when the control reports unsaved changes. F1 and the Help
 * button open the same help page.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;

using RentaZo.DocConverters.XML;
using RentaZo.Common.Localizer;
using RentaZo.Common;

namespace RentaZo.DocConverters.XML
{
    /// <summary>
    /// XML filter configuration GUI wrapper
    /// </summary>
    public class XmlFilterConfiguratForm : System.Windows.Forms.Form
    {
        #region Components declaration
        /// <summary>
        /// required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components;

        // controls
        private XMLConfiguratorControl_v2 xmlConfigControl;
        private System.Windows.Forms.Button brnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnHelp;
        #endregion      // Components declaration

        #region XmlFilterConfiguratForm protected methods
        // dispose
        protected override void Dispose( bool disposing )
        {
            // Designer-owned components are released only on an explicit Dispose call, never from
            // the finalizer path.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        #region XmlFilterConfiguratForm Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.xmlConfigControl = new RentaZo.DocConverters.XML.XMLConfiguratorControl_v2();
            this.brnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // xmlConfigControl
            // 
            this.xmlConfigControl.Location = new System.Drawing.Point(2, 1);
            this.xmlConfigControl.Name = "xmlConfigControl";
            this.xmlConfigControl.Size = new System.Drawing.Size(504, 547);
            this.xmlConfigControl.TabIndex = 0;
            // 
            // brnCancel
            // 
            this.brnCancel.Location = new System.Drawing.Point(332, 552);
            this.brnCancel.Name = "brnCancel";
            this.brnCancel.Size = new System.Drawing.Size(84, 23);
            this.brnCancel.TabIndex = 2;
            this.brnCancel.Text = "&Cancel";
            this.brnCancel.UseVisualStyleBackColor = true;
            this.brnCancel.Click += new System.EventHandler(this.brnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(244, 552);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(84, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(420, 552);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(84, 23);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "&Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // XmlFilterConfiguratForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 582);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.brnCancel);
            this.Controls.Add(this.xmlConfigControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XmlFilterConfiguratForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "XML filter configuration";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.XmlFilterConfiguratForm_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion
        #region XmlFilterConfiguratForm constructors
        /// <summary>
        /// Loads no configuration into the control and keeps the designer caption after
        /// localization.
        /// </summary>
        public XmlFilterConfiguratForm()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, because it replaces the texts of the controls
            // that InitializeComponent creates.
            ControlLocalizer.Instance.SetAllTexts(Assembly.GetExecutingAssembly(), this);
        }

        public XmlFilterConfiguratForm(string name)
        {
            this.InitializeComponent();
            ControlLocalizer.Instance.SetAllTexts(Assembly.GetExecutingAssembly(), this);
            // The caption resource is a format string with the format name in its placeholder. It
            // is set after SetAllTexts so the localized default caption does not overwrite it.
            this.Text = string.Format(RentaZo.Common.RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(),
                "DocConverters.XML.XmlFilterConfiguratForm.Caption"), name);
            // The same name is passed as both target and source, unlike the copying constructor
            // below, which passes a different source.
            this.xmlConfigControl.SetConfigurationWithName(name, name);
        }

        public XmlFilterConfiguratForm(string name, string configtocopy)
        {
            this.InitializeComponent();
            ControlLocalizer.Instance.SetAllTexts(Assembly.GetExecutingAssembly(), this);
            this.Text = string.Format(RentaZo.Common.RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(),
                 "DocConverters.XML.XmlFilterConfiguratForm.Caption"), name);
            // The settings come from configtocopy, and name is the name they are stored under.
            this.xmlConfigControl.SetConfigurationWithName(name, configtocopy);
        }

        #endregion
        #region XmlFilterConfiguratForm EventHandlers
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // This is the same help page that CreateNewFormatDialod opens.
            RentaZo.Common.HelpHelper.ShowHelp(AppDefines.HelpFileName, "en_0097_XMLformats.html"); 
        }

        private void XmlFilterConfiguratForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F1)
            {
                // Null arguments are acceptable here because the handler ignores them.
                this.btnHelp_Click(null, null);
            }
           
        }

        #endregion

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Preparation runs before saving, and both run before the designer DialogResult closes
            // the form with OK.
            xmlConfigControl.PrepareForSaveConfigration();
            xmlConfigControl.SaveConfiguration();
        }

        private void brnCancel_Click(object sender, EventArgs e)
        {
            // Dirty comes from the control, so closing without unsaved edits needs no
            // confirmation.
            if (this.xmlConfigControl.Dirty)
            {
                string msg = RentaZo.Common.RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.CancelPressed.Text");
                string caption = RentaZo.Common.RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(), "XmlFormatConfiguratorForm.CancelPressed.Caption");
                // Any answer other than Yes returns early, which leaves DialogResult unset and
                // keeps the dialog open.
                if (DialogResult.Yes != MessageBox.Show(this, msg, caption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return;
                }
            }
            // The cancel button has no DialogResult in the designer code, so this assignment is
            // the only way Cancel closes the modal form.
            this.DialogResult = DialogResult.Cancel;
        }
    }


}
