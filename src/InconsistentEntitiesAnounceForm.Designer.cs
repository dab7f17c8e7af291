namespace RentaZo.DocConverters.XML {
	partial class InconsistentEntitiesAnounceForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			btnOK = new System.Windows.Forms.Button();
			lvEntities = new System.Windows.Forms.ListView();
			chChar = new System.Windows.Forms.ColumnHeader();
			chUniVal = new System.Windows.Forms.ColumnHeader();
			chNames = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(304, 132);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(79, 23);
			btnOK.TabIndex = 0;
			btnOK.Text = "&OK";
			btnOK.UseVisualStyleBackColor = true;
			// 
			// lvEntities
			// 
			lvEntities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { chChar, chUniVal, chNames });
			lvEntities.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			lvEntities.Location = new System.Drawing.Point(4, 12);
			lvEntities.Name = "lvEntities";
			lvEntities.Size = new System.Drawing.Size(380, 115);
			lvEntities.TabIndex = 1;
			lvEntities.UseCompatibleStateImageBehavior = false;
			lvEntities.View = System.Windows.Forms.View.Details;
			// 
			// chChar
			// 
			chChar.Text = "Char";
			chChar.Width = 35;
			// 
			// chUniVal
			// 
			chUniVal.Text = "Unicode";
			chUniVal.Width = 55;
			// 
			// chNames
			// 
			chNames.Text = "Mapped names";
			chNames.Width = 259;
			// 
			// InconsistentEntitiesAnounceForm
			// 
			this.AcceptButton = btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(388, 159);
			this.Controls.Add(lvEntities);
			this.Controls.Add(btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "InconsistentEntitiesAnounceForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Multiple entities for a character";
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ListView lvEntities;
		private System.Windows.Forms.ColumnHeader chChar;
		private System.Windows.Forms.ColumnHeader chUniVal;
		private System.Windows.Forms.ColumnHeader chNames;
	}
}
