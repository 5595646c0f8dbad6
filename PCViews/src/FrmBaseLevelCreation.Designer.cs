namespace PCViews
{
    partial class FrmBaseLevelCreation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gbCommands = new System.Windows.Forms.GroupBox();
            this.tbCommandString = new System.Windows.Forms.TextBox();
            this.rtbCommands = new System.Windows.Forms.RichTextBox();
            this.gbPreview = new System.Windows.Forms.GroupBox();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.gbLevelNames = new System.Windows.Forms.GroupBox();
            this.lbLevels = new System.Windows.Forms.ListBox();
            this.btnAddLevel = new System.Windows.Forms.Button();
            this.btnRemoveLevel = new System.Windows.Forms.Button();
            this.gbCommands.SuspendLayout();
            this.gbPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.gbLevelNames.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbCommands
            // 
            this.gbCommands.Controls.Add(this.tbCommandString);
            this.gbCommands.Controls.Add(this.rtbCommands);
            this.gbCommands.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbCommands.Location = new System.Drawing.Point(376, 0);
            this.gbCommands.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbCommands.Name = "gbCommands";
            this.gbCommands.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbCommands.Size = new System.Drawing.Size(485, 141);
            this.gbCommands.TabIndex = 1;
            this.gbCommands.TabStop = false;
            // 
            // tbCommandString
            // 
            this.tbCommandString.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCommandString.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbCommandString.Location = new System.Drawing.Point(8, 116);
            this.tbCommandString.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbCommandString.Name = "tbCommandString";
            this.tbCommandString.ReadOnly = true;
            this.tbCommandString.Size = new System.Drawing.Size(470, 16);
            this.tbCommandString.TabIndex = 3;
            this.tbCommandString.TabStop = false;
            // 
            // rtbCommands
            // 
            this.rtbCommands.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbCommands.Location = new System.Drawing.Point(8, 16);
            this.rtbCommands.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.rtbCommands.Name = "rtbCommands";
            this.rtbCommands.ReadOnly = true;
            this.rtbCommands.Size = new System.Drawing.Size(470, 92);
            this.rtbCommands.TabIndex = 2;
            this.rtbCommands.TabStop = false;
            this.rtbCommands.Text = "";
            // 
            // gbPreview
            // 
            this.gbPreview.Controls.Add(this.pbPreview);
            this.gbPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbPreview.Location = new System.Drawing.Point(8, 0);
            this.gbPreview.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbPreview.Name = "gbPreview";
            this.gbPreview.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbPreview.Size = new System.Drawing.Size(362, 372);
            this.gbPreview.TabIndex = 0;
            this.gbPreview.TabStop = false;
            this.gbPreview.Text = "gbPreview";
            // 
            // pbPreview
            // 
            this.pbPreview.Location = new System.Drawing.Point(6, 15);
            this.pbPreview.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(350, 350);
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPreview.TabIndex = 0;
            this.pbPreview.TabStop = false;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(621, 344);
            this.btnHelp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(240, 29);
            this.btnHelp.TabIndex = 9;
            this.btnHelp.Text = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(621, 314);
            this.btnFinish.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(240, 29);
            this.btnFinish.TabIndex = 8;
            this.btnFinish.Text = "btnFinish";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // gbLevelNames
            // 
            this.gbLevelNames.Controls.Add(this.lbLevels);
            this.gbLevelNames.Controls.Add(this.btnAddLevel);
            this.gbLevelNames.Controls.Add(this.btnRemoveLevel);
            this.gbLevelNames.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbLevelNames.Location = new System.Drawing.Point(376, 141);
            this.gbLevelNames.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbLevelNames.Name = "gbLevelNames";
            this.gbLevelNames.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbLevelNames.Size = new System.Drawing.Size(485, 166);
            this.gbLevelNames.TabIndex = 4;
            this.gbLevelNames.TabStop = false;
            this.gbLevelNames.Text = "gbLevelNames";
            // 
            // lbLevels
            // 
            this.lbLevels.FormattingEnabled = true;
            this.lbLevels.ItemHeight = 16;
            this.lbLevels.Location = new System.Drawing.Point(8, 24);
            this.lbLevels.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lbLevels.Name = "lbLevels";
            this.lbLevels.Size = new System.Drawing.Size(432, 132);
            this.lbLevels.TabIndex = 5;
            // 
            // btnAddLevel
            // 
            this.btnAddLevel.Location = new System.Drawing.Point(448, 100);
            this.btnAddLevel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnAddLevel.Name = "btnAddLevel";
            this.btnAddLevel.Size = new System.Drawing.Size(29, 29);
            this.btnAddLevel.TabIndex = 6;
            this.btnAddLevel.Text = "btnAddLevel";
            this.btnAddLevel.UseVisualStyleBackColor = true;
            this.btnAddLevel.Click += new System.EventHandler(this.btnAddLevel_Click);
            // 
            // btnRemoveLevel
            // 
            this.btnRemoveLevel.Location = new System.Drawing.Point(448, 130);
            this.btnRemoveLevel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnRemoveLevel.Name = "btnRemoveLevel";
            this.btnRemoveLevel.Size = new System.Drawing.Size(29, 29);
            this.btnRemoveLevel.TabIndex = 7;
            this.btnRemoveLevel.Text = "btnRemoveLevel";
            this.btnRemoveLevel.UseVisualStyleBackColor = true;
            this.btnRemoveLevel.Click += new System.EventHandler(this.btnRemoveLevel_Click);
            // 
            // LevelCreation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(868, 379);
            this.Controls.Add(this.gbLevelNames);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.gbPreview);
            this.Controls.Add(this.gbCommands);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LevelCreation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create level";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WndLevelCreation_FormClosing);
            this.Load += new System.EventHandler(this.WndLevelCreation_Load);
            this.gbCommands.ResumeLayout(false);
            this.gbCommands.PerformLayout();
            this.gbPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.gbLevelNames.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbCommands;
        private System.Windows.Forms.TextBox tbCommandString;
        private System.Windows.Forms.RichTextBox rtbCommands;
        private System.Windows.Forms.GroupBox gbPreview;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.GroupBox gbLevelNames;
        private System.Windows.Forms.ListBox lbLevels;
        private System.Windows.Forms.Button btnAddLevel;
        private System.Windows.Forms.Button btnRemoveLevel;
    }
}
