namespace PCViews
{
    partial class FrmBaseModelLinesCreation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbCommands = new System.Windows.Forms.GroupBox();
            this.tbCommandString = new System.Windows.Forms.TextBox();
            this.rtbCommands = new System.Windows.Forms.RichTextBox();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.gbLineType = new System.Windows.Forms.GroupBox();
            this.cbLineType = new System.Windows.Forms.ComboBox();
            this.cbxChain = new System.Windows.Forms.CheckBox();
            this.btnFinish = new System.Windows.Forms.Button();
            this.gbPreview = new System.Windows.Forms.GroupBox();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnLineType = new System.Windows.Forms.Button();
            this.gbCommands.SuspendLayout();
            this.gbOptions.SuspendLayout();
            this.gbLineType.SuspendLayout();
            this.gbPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // gbCommands
            // 
            this.gbCommands.Controls.Add(this.tbCommandString);
            this.gbCommands.Controls.Add(this.rtbCommands);
            this.gbCommands.Location = new System.Drawing.Point(803, 0);
            this.gbCommands.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbCommands.Name = "gbCommands";
            this.gbCommands.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbCommands.Size = new System.Drawing.Size(1035, 269);
            this.gbCommands.TabIndex = 2;
            this.gbCommands.TabStop = false;
            // 
            // tbCommandString
            // 
            this.tbCommandString.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCommandString.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbCommandString.Location = new System.Drawing.Point(16, 222);
            this.tbCommandString.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.tbCommandString.Name = "tbCommandString";
            this.tbCommandString.ReadOnly = true;
            this.tbCommandString.Size = new System.Drawing.Size(1003, 32);
            this.tbCommandString.TabIndex = 4;
            this.tbCommandString.TabStop = false;
            // 
            // rtbCommands
            // 
            this.rtbCommands.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbCommands.Location = new System.Drawing.Point(16, 31);
            this.rtbCommands.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.rtbCommands.Name = "rtbCommands";
            this.rtbCommands.ReadOnly = true;
            this.rtbCommands.Size = new System.Drawing.Size(1003, 176);
            this.rtbCommands.TabIndex = 3;
            this.rtbCommands.TabStop = false;
            this.rtbCommands.Text = "";
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add(this.gbLineType);
            this.gbOptions.Controls.Add(this.cbxChain);
            this.gbOptions.Location = new System.Drawing.Point(803, 269);
            this.gbOptions.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbOptions.Size = new System.Drawing.Size(1035, 238);
            this.gbOptions.TabIndex = 5;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "gbOptions";
            // 
            // gbLineType
            // 
            this.gbLineType.Controls.Add(this.btnLineType);
            this.gbLineType.Controls.Add(this.cbLineType);
            this.gbLineType.Location = new System.Drawing.Point(16, 100);
            this.gbLineType.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbLineType.Name = "gbLineType";
            this.gbLineType.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbLineType.Size = new System.Drawing.Size(1003, 124);
            this.gbLineType.TabIndex = 7;
            this.gbLineType.TabStop = false;
            this.gbLineType.Text = "gbLineType";
            // 
            // cbLineType
            // 
            this.cbLineType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLineType.FormattingEnabled = true;
            this.cbLineType.Location = new System.Drawing.Point(16, 45);
            this.cbLineType.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbLineType.Name = "cbLineType";
            this.cbLineType.Size = new System.Drawing.Size(964, 39);
            this.cbLineType.TabIndex = 8;
            this.cbLineType.SelectedIndexChanged += new System.EventHandler(this.cbLineType_SelectedIndexChanged);
            // 
            // cbxChain
            // 
            this.cbxChain.AutoSize = true;
            this.cbxChain.Location = new System.Drawing.Point(32, 45);
            this.cbxChain.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbxChain.Name = "cbxChain";
            this.cbxChain.Size = new System.Drawing.Size(172, 36);
            this.cbxChain.TabIndex = 6;
            this.cbxChain.Text = "cbxChain";
            this.cbxChain.UseVisualStyleBackColor = true;
            this.cbxChain.CheckedChanged += new System.EventHandler(this.cbxChain_CheckedChanged);
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(1325, 599);
            this.btnFinish.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(512, 55);
            this.btnFinish.TabIndex = 9;
            this.btnFinish.Text = "btnFinish";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // gbPreview
            // 
            this.gbPreview.Controls.Add(this.pbPreview);
            this.gbPreview.Location = new System.Drawing.Point(16, 0);
            this.gbPreview.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbPreview.Name = "gbPreview";
            this.gbPreview.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbPreview.Size = new System.Drawing.Size(773, 711);
            this.gbPreview.TabIndex = 1;
            this.gbPreview.TabStop = false;
            this.gbPreview.Text = "gbPreview";
            // 
            // pbPreview
            // 
            this.pbPreview.Location = new System.Drawing.Point(13, 29);
            this.pbPreview.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(747, 668);
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPreview.TabIndex = 0;
            this.pbPreview.TabStop = false;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(1325, 656);
            this.btnHelp.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(512, 55);
            this.btnHelp.TabIndex = 10;
            this.btnHelp.Text = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnLineType
            // 
            this.btnLineType.Location = new System.Drawing.Point(16, 45);
            this.btnLineType.Name = "btnLineType";
            this.btnLineType.Size = new System.Drawing.Size(964, 39);
            this.btnLineType.TabIndex = 9;
            this.btnLineType.Text = "Set line type";
            this.btnLineType.UseVisualStyleBackColor = true;
            this.btnLineType.Click += new System.EventHandler(this.btnLineType_Click);
            // 
            // FrmBaseModelLinesCreation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1851, 723);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.gbPreview);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.gbOptions);
            this.Controls.Add(this.gbCommands);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBaseModelLinesCreation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ModelLinesCreation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ModelLines_FormClosing);
            this.Load += new System.EventHandler(this.ModelLines_Load);
            this.gbCommands.ResumeLayout(false);
            this.gbCommands.PerformLayout();
            this.gbOptions.ResumeLayout(false);
            this.gbOptions.PerformLayout();
            this.gbLineType.ResumeLayout(false);
            this.gbPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox gbCommands;
        private System.Windows.Forms.TextBox tbCommandString;
        private System.Windows.Forms.RichTextBox rtbCommands;
        private System.Windows.Forms.GroupBox gbOptions;
        private System.Windows.Forms.GroupBox gbLineType;
        private System.Windows.Forms.ComboBox cbLineType;
        private System.Windows.Forms.CheckBox cbxChain;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.GroupBox gbPreview;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnLineType;
    }
}
