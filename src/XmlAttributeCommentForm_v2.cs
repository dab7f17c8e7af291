/*
 * A dialog for choosing whether an attribute's value becomes the comment of the tag's content, of
 * the content and its siblings, or of nothing. The caller passes the current setting to the
 * constructor, shows the dialog, and on OK reads CommentType back.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using RentaZo.Common;
using RentaZo.Common.Localizer;

namespace RentaZo.DocConverters.XML
{
    public class XmlAttributeCommentForm_v2 : System.Windows.Forms.Form
    {
        public XmlAttributeCommentForm_v2(AttributeContextCommentType commenttype)
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because the controls whose texts it sets must already
            // exist.
            ControlLocalizer.Instance.SetAllTexts(Assembly.GetExecutingAssembly(), this);

            // One button is checked for None, Content or ContentAndSibling, since each compares
            // against its own member; any other value leaves all three unchecked, and CommentType
            // then returns None.
            rbNone.Checked = commenttype == AttributeContextCommentType.None;
            rbContent.Checked = commenttype == AttributeContextCommentType.Content;
            rbContentAndSibling.Checked = commenttype == AttributeContextCommentType.ContentAndSibling;
        }

        public AttributeContextCommentType CommentType
        {
            get
            {
                // Content is tested first and None is the fallback, so a group with no button
                // selected reads as None; the buttons share gbTypes, so at most one is checked at
                // a time.
                if (this.rbContent.Checked)
                    return AttributeContextCommentType.Content;
                if (this.rbContentAndSibling.Checked)
                    return AttributeContextCommentType.ContentAndSibling;
                return AttributeContextCommentType.None;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbTypes = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.horizontalLine1 = new RentaZo.Common.HorizontalLine();
            this.label1 = new System.Windows.Forms.Label();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.rbContentAndSibling = new System.Windows.Forms.RadioButton();
            this.rbContent = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.gbTypes.SuspendLayout();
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
            this.gbTypes.Controls.Add(this.rbContentAndSibling);
            this.gbTypes.Controls.Add(this.rbContent);
            this.gbTypes.Location = new System.Drawing.Point(8, 3);
            this.gbTypes.Name = "gbTypes";
            this.gbTypes.Size = new System.Drawing.Size(504, 249);
            this.gbTypes.TabIndex = 0;
            this.gbTypes.TabStop = false;
            this.gbTypes.Text = "Comment";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(24, 212);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(472, 32);
            this.label3.TabIndex = 7;
            this.label3.Text = "The attribute\'s value becomes the comment of the tag\'s content and of the conten" +
                "t of its siblings.";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 156);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(472, 32);
            this.label2.TabIndex = 5;
            this.label2.Text = "The attribute\'s value becomes the comment of the tag\'s content.";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(24, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(472, 32);
            this.label4.TabIndex = 3;
            this.label4.Text = "The attribute\'s value is not used as a comment.";
            // 
            // horizontalLine1
            // 
            this.horizontalLine1.Location = new System.Drawing.Point(8, 68);
            this.horizontalLine1.Name = "horizontalLine1";
            this.horizontalLine1.Size = new System.Drawing.Size(488, 8);
            this.horizontalLine1.TabIndex = 1;
            this.horizontalLine1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(488, 48);
            this.label1.TabIndex = 0;
            this.label1.Text = "Here you can set RentaZo to show the attribute\'s value as a comment fo" +
                "r the segments of the tag.";
            // 
            // rbNone
            // 
            this.rbNone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbNone.Location = new System.Drawing.Point(8, 80);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(488, 20);
            this.rbNone.TabIndex = 2;
            this.rbNone.TabStop = true;
            this.rbNone.Text = "&No comment";
            this.rbNone.UseVisualStyleBackColor = true;
            // 
            // rbContentAndSibling
            // 
            this.rbContentAndSibling.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbContentAndSibling.Location = new System.Drawing.Point(8, 188);
            this.rbContentAndSibling.Name = "rbContentAndSibling";
            this.rbContentAndSibling.Size = new System.Drawing.Size(488, 24);
            this.rbContentAndSibling.TabIndex = 6;
            this.rbContentAndSibling.TabStop = true;
            this.rbContentAndSibling.Text = "Comment for the content and the &siblings";
            this.rbContentAndSibling.UseVisualStyleBackColor = true;
            // 
            // rbContent
            // 
            this.rbContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbContent.Location = new System.Drawing.Point(8, 132);
            this.rbContent.Name = "rbContent";
            this.rbContent.Size = new System.Drawing.Size(488, 24);
            this.rbContent.TabIndex = 4;
            this.rbContent.TabStop = true;
            this.rbContent.Text = "Comment for the &content";
            this.rbContent.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(436, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(355, 260);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // XmlAttributeCommentForm_v2
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(518, 291);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbTypes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XmlAttributeCommentForm_v2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Comment settings for attribute";
            this.gbTypes.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.GroupBox gbTypes;
        private System.Windows.Forms.RadioButton rbNone;
        private System.Windows.Forms.RadioButton rbContent;
        private System.Windows.Forms.RadioButton rbContentAndSibling;
        private HorizontalLine horizontalLine1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Both buttons carry a DialogResult, so clicking either closes the dialog with OK or
        /// Cancel without a click handler; Enter and Esc reach them through AcceptButton and
        /// CancelButton.
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
    }
}
