namespace UniversalPictureDownloader
{
    partial class MainWindow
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
            this.SelectionMenu = new System.Windows.Forms.ComboBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.Box1 = new System.Windows.Forms.TextBox();
            this.dwn_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SelectionMenu
            // 
            this.SelectionMenu.Font = new System.Drawing.Font("Consolas", 12F);
            this.SelectionMenu.FormattingEnabled = true;
            this.SelectionMenu.Items.AddRange(new object[] {
            "code.portraitbox"});
            this.SelectionMenu.Location = new System.Drawing.Point(15, 15);
            this.SelectionMenu.Name = "SelectionMenu";
            this.SelectionMenu.Size = new System.Drawing.Size(175, 27);
            this.SelectionMenu.TabIndex = 1;
            this.SelectionMenu.SelectedIndexChanged += new System.EventHandler(this.SelectionMenu_SelectedIndexChanged);
            // 
            // Label1
            // 
            this.Label1.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.Location = new System.Drawing.Point(15, 67);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(175, 20);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "Placeholder:";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Box1
            // 
            this.Box1.Font = new System.Drawing.Font("Consolas", 12F);
            this.Box1.Location = new System.Drawing.Point(15, 91);
            this.Box1.Name = "Box1";
            this.Box1.Size = new System.Drawing.Size(175, 26);
            this.Box1.TabIndex = 2;
            this.Box1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Box1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Box1_KeyDown);
            // 
            // dwn_btn
            // 
            this.dwn_btn.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dwn_btn.Location = new System.Drawing.Point(15, 142);
            this.dwn_btn.Name = "dwn_btn";
            this.dwn_btn.Size = new System.Drawing.Size(175, 33);
            this.dwn_btn.TabIndex = 3;
            this.dwn_btn.Text = "Download";
            this.dwn_btn.UseVisualStyleBackColor = true;
            this.dwn_btn.Click += new System.EventHandler(this.dwn_btn_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(204, 187);
            this.Controls.Add(this.dwn_btn);
            this.Controls.Add(this.Box1);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.SelectionMenu);
            this.Name = "MainWindow";
            this.Text = "MainWindow";
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox SelectionMenu;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.TextBox Box1;
        private System.Windows.Forms.Button dwn_btn;
    }
}
