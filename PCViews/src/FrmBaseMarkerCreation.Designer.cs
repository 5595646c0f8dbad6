namespace PCViews
{
    partial class FrmBaseMarkerCreation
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
            this.tbMarkerName = new System.Windows.Forms.TextBox();
            this.tbMarkerComment = new System.Windows.Forms.TextBox();
            this.lbMarkerName = new System.Windows.Forms.Label();
            this.lbMarkerComment = new System.Windows.Forms.Label();
            this.lbTextSize = new System.Windows.Forms.Label();
            this.tbTextSize = new System.Windows.Forms.TextBox();
            this.lbTabSize = new System.Windows.Forms.Label();
            this.tbTabSize = new System.Windows.Forms.TextBox();
            this.gbPreview = new System.Windows.Forms.GroupBox();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnMarkerStyle = new System.Windows.Forms.Button();
            this.gbCommands.SuspendLayout();
            this.gbPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.groupBox1.SuspendLayout();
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
            this.gbCommands.TabIndex = 1;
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
            this.tbCommandString.TabIndex = 3;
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
            this.rtbCommands.TabIndex = 2;
            this.rtbCommands.TabStop = false;
            this.rtbCommands.Text = "";
            // 
            // tbMarkerName
            // 
            this.tbMarkerName.Location = new System.Drawing.Point(645, 93);
            this.tbMarkerName.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.tbMarkerName.Name = "tbMarkerName";
            this.tbMarkerName.Size = new System.Drawing.Size(367, 38);
            this.tbMarkerName.TabIndex = 8;
            // 
            // tbMarkerComment
            // 
            this.tbMarkerComment.Location = new System.Drawing.Point(645, 31);
            this.tbMarkerComment.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.tbMarkerComment.Name = "tbMarkerComment";
            this.tbMarkerComment.Size = new System.Drawing.Size(367, 38);
            this.tbMarkerComment.TabIndex = 6;
            // 
            // lbMarkerName
            // 
            this.lbMarkerName.AutoSize = true;
            this.lbMarkerName.Location = new System.Drawing.Point(16, 103);
            this.lbMarkerName.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lbMarkerName.Name = "lbMarkerName";
            this.lbMarkerName.Size = new System.Drawing.Size(200, 32);
            this.lbMarkerName.TabIndex = 7;
            this.lbMarkerName.Text = "lbMarkerName";
            // 
            // lbMarkerComment
            // 
            this.lbMarkerComment.AutoSize = true;
            this.lbMarkerComment.Location = new System.Drawing.Point(16, 38);
            this.lbMarkerComment.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lbMarkerComment.Name = "lbMarkerComment";
            this.lbMarkerComment.Size = new System.Drawing.Size(247, 32);
            this.lbMarkerComment.TabIndex = 5;
            this.lbMarkerComment.Text = "lbMarkerComment";
            // 
            // lbTextSize
            // 
            this.lbTextSize.AutoSize = true;
            this.lbTextSize.Location = new System.Drawing.Point(16, 179);
            this.lbTextSize.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lbTextSize.Name = "lbTextSize";
            this.lbTextSize.Size = new System.Drawing.Size(149, 32);
            this.lbTextSize.TabIndex = 8;
            this.lbTextSize.Text = "lbTextSize";
            this.lbTextSize.Visible = false;
            // 
            // tbTextSize
            // 
            this.tbTextSize.Location = new System.Drawing.Point(837, 172);
            this.tbTextSize.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.tbTextSize.Name = "tbTextSize";
            this.tbTextSize.Size = new System.Drawing.Size(175, 38);
            this.tbTextSize.TabIndex = 9;
            this.tbTextSize.Text = "5";
            this.tbTextSize.Visible = false;
            this.tbTextSize.TextChanged += new System.EventHandler(this.tbTextSize_TextChanged);
            this.tbTextSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbTextSize_KeyPress);
            // 
            // lbTabSize
            // 
            this.lbTabSize.AutoSize = true;
            this.lbTabSize.Location = new System.Drawing.Point(16, 241);
            this.lbTabSize.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lbTabSize.Name = "lbTabSize";
            this.lbTabSize.Size = new System.Drawing.Size(143, 32);
            this.lbTabSize.TabIndex = 10;
            this.lbTabSize.Text = "lbTabSize";
            this.lbTabSize.Visible = false;
            // 
            // tbTabSize
            // 
            this.tbTabSize.Location = new System.Drawing.Point(837, 234);
            this.tbTabSize.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.tbTabSize.Name = "tbTabSize";
            this.tbTabSize.Size = new System.Drawing.Size(175, 38);
            this.tbTabSize.TabIndex = 11;
            this.tbTabSize.Text = "5";
            this.tbTabSize.Visible = false;
            this.tbTabSize.TextChanged += new System.EventHandler(this.tbTextSize_TextChanged);
            this.tbTabSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbTextSize_KeyPress);
            // 
            // gbPreview
            // 
            this.gbPreview.Controls.Add(this.pbPreview);
            this.gbPreview.Location = new System.Drawing.Point(16, 0);
            this.gbPreview.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbPreview.Name = "gbPreview";
            this.gbPreview.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbPreview.Size = new System.Drawing.Size(773, 711);
            this.gbPreview.TabIndex = 0;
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbMarkerName);
            this.groupBox1.Controls.Add(this.tbMarkerName);
            this.groupBox1.Controls.Add(this.tbMarkerComment);
            this.groupBox1.Controls.Add(this.tbTextSize);
            this.groupBox1.Controls.Add(this.lbTabSize);
            this.groupBox1.Controls.Add(this.tbTabSize);
            this.groupBox1.Controls.Add(this.lbTextSize);
            this.groupBox1.Controls.Add(this.lbMarkerComment);
            this.groupBox1.Location = new System.Drawing.Point(803, 267);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.groupBox1.Size = new System.Drawing.Size(1035, 155);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // btnMarkerStyle
            // 
            this.btnMarkerStyle.Location = new System.Drawing.Point(1326, 541);
            this.btnMarkerStyle.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btnMarkerStyle.Name = "btnMarkerStyle";
            this.btnMarkerStyle.Size = new System.Drawing.Size(512, 55);
            this.btnMarkerStyle.TabIndex = 11;
            this.btnMarkerStyle.Text = "Marker style";
            this.btnMarkerStyle.UseVisualStyleBackColor = true;
            this.btnMarkerStyle.Click += new System.EventHandler(this.btnMarkerStyle_Click);
            // 
            // FrmBaseMarkerCreation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1851, 723);
            this.Controls.Add(this.btnMarkerStyle);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.gbPreview);
            this.Controls.Add(this.gbCommands);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBaseMarkerCreation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create marker";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WndMarkersCreation_FormClosing);
            this.Load += new System.EventHandler(this.WndMarkersCreation_Load);
            this.gbCommands.ResumeLayout(false);
            this.gbCommands.PerformLayout();
            this.gbPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbCommands;
        private System.Windows.Forms.TextBox tbCommandString;
        private System.Windows.Forms.RichTextBox rtbCommands;
        private System.Windows.Forms.TextBox tbMarkerName;
        private System.Windows.Forms.TextBox tbMarkerComment;
        private System.Windows.Forms.Label lbMarkerName;
        private System.Windows.Forms.Label lbMarkerComment;
        private System.Windows.Forms.Label lbTextSize;
        private System.Windows.Forms.TextBox tbTextSize;
        private System.Windows.Forms.Label lbTabSize;
        private System.Windows.Forms.TextBox tbTabSize;
        private System.Windows.Forms.GroupBox gbPreview;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnMarkerStyle;
    }
}
