using System.Drawing;
using System.Windows.Forms;

namespace KyToKhai
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            label1 = new Label();
            listFiles = new ListBox();
            btnSelectFiles = new Button();
            btnSignFiles = new Button();
            label2 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ForeColor = SystemColors.HotTrack;
            label1.Location = new Point(227, 9);
            label1.Name = "label1";
            label1.Size = new Size(355, 20);
            label1.TabIndex = 0;
            label1.Text = "Ký offline tờ khai XML từng file hoặc ký hàng loạt";
            // 
            // listFiles
            // 
            listFiles.FormattingEnabled = true;
            listFiles.Location = new Point(19, 45);
            listFiles.Name = "listFiles";
            listFiles.Size = new Size(719, 224);
            listFiles.TabIndex = 1;
            // 
            // btnSelectFiles
            // 
            btnSelectFiles.Location = new Point(753, 46);
            btnSelectFiles.Name = "btnSelectFiles";
            btnSelectFiles.Size = new Size(94, 29);
            btnSelectFiles.TabIndex = 2;
            btnSelectFiles.Text = "Chọn Files";
            btnSelectFiles.UseVisualStyleBackColor = true;
            btnSelectFiles.Click += btnSelectFiles_Click;
            // 
            // btnSignFiles
            // 
            btnSignFiles.Location = new Point(753, 102);
            btnSignFiles.Name = "btnSignFiles";
            btnSignFiles.Size = new Size(94, 29);
            btnSignFiles.TabIndex = 3;
            btnSignFiles.Text = "Ký tờ khai";
            btnSignFiles.UseVisualStyleBackColor = true;
            btnSignFiles.Click += btnSignFiles_Click;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("UTM Nokia", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.ForeColor = SystemColors.HotTrack;
            label2.Location = new Point(94, 290);
            label2.Name = "label2";
            label2.Size = new Size(644, 19);
            label2.TabIndex = 4;
            label2.Text = "CÔNG TY TNHH CONTOSO";
            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(859, 329);
            Controls.Add(label2);
            Controls.Add(btnSignFiles);
            Controls.Add(btnSelectFiles);
            Controls.Add(listFiles);
            Controls.Add(label1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Contoso Company";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listFiles;
        private System.Windows.Forms.Button btnSelectFiles;
        private System.Windows.Forms.Button btnSignFiles;
        private System.Windows.Forms.Label label2;
    }
}
