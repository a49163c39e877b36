namespace TorneVel.ExportRollHistory
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelLoginId = new System.Windows.Forms.Label();
            this.textBoxLoginId = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.dataGridViewBase = new System.Windows.Forms.DataGridView();
            this.labelFrom = new System.Windows.Forms.Label();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.labelTo = new System.Windows.Forms.Label();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.checkBoxOverwrite = new System.Windows.Forms.CheckBox();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonOpenDir = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBase)).BeginInit();
            this.SuspendLayout();
            // 
            // labelLoginId
            // 
            this.labelLoginId.AutoSize = true;
            this.labelLoginId.Location = new System.Drawing.Point(12, 15);
            this.labelLoginId.Name = "labelLoginId";
            this.labelLoginId.Text = "ログインID";
            // 
            // textBoxLoginId
            // 
            this.textBoxLoginId.Location = new System.Drawing.Point(90, 12);
            this.textBoxLoginId.Name = "textBoxLoginId";
            this.textBoxLoginId.Size = new System.Drawing.Size(150, 19);
            this.textBoxLoginId.TabIndex = 0;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(12, 40);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = "パスワード";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(90, 37);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(150, 19);
            this.textBoxPassword.TabIndex = 1;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // buttonLogin
            // 
            this.buttonLogin.Location = new System.Drawing.Point(250, 31);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(90, 30);
            this.buttonLogin.TabIndex = 2;
            this.buttonLogin.Text = "ログイン";
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // dataGridViewBase
            // 
            this.dataGridViewBase.AllowUserToAddRows = false;
            this.dataGridViewBase.AllowUserToDeleteRows = false;
            this.dataGridViewBase.Location = new System.Drawing.Point(12, 70);
            this.dataGridViewBase.MultiSelect = false;
            this.dataGridViewBase.Name = "dataGridViewBase";
            this.dataGridViewBase.ReadOnly = true;
            this.dataGridViewBase.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewBase.Size = new System.Drawing.Size(456, 200);
            this.dataGridViewBase.TabIndex = 3;
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(12, 285);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Text = "開始日";
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerFrom.Location = new System.Drawing.Point(90, 282);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new System.Drawing.Size(120, 19);
            this.dateTimePickerFrom.TabIndex = 4;
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(230, 285);
            this.labelTo.Name = "labelTo";
            this.labelTo.Text = "終了日";
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerTo.Location = new System.Drawing.Point(290, 282);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new System.Drawing.Size(120, 19);
            this.dateTimePickerTo.TabIndex = 5;
            // 
            // checkBoxOverwrite
            // 
            this.checkBoxOverwrite.AutoSize = true;
            this.checkBoxOverwrite.Location = new System.Drawing.Point(14, 318);
            this.checkBoxOverwrite.Name = "checkBoxOverwrite";
            this.checkBoxOverwrite.TabIndex = 6;
            this.checkBoxOverwrite.Text = "上書き";
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(252, 312);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(90, 30);
            this.buttonExport.TabIndex = 7;
            this.buttonExport.Text = "出力";
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonOpenDir
            // 
            this.buttonOpenDir.Location = new System.Drawing.Point(348, 312);
            this.buttonOpenDir.Name = "buttonOpenDir";
            this.buttonOpenDir.Size = new System.Drawing.Size(120, 30);
            this.buttonOpenDir.TabIndex = 8;
            this.buttonOpenDir.Text = "フォルダを開く";
            this.buttonOpenDir.Click += new System.EventHandler(this.buttonOpenDir_Click);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(480, 354);
            this.Controls.Add(this.labelLoginId);
            this.Controls.Add(this.textBoxLoginId);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.dataGridViewBase);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.dateTimePickerFrom);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.dateTimePickerTo);
            this.Controls.Add(this.checkBoxOverwrite);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonOpenDir);
            this.Name = "MainForm";
            this.Text = "点呼履歴CSV出力";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBase)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        internal System.Windows.Forms.Label labelLoginId;
        internal System.Windows.Forms.TextBox textBoxLoginId;
        internal System.Windows.Forms.Label labelPassword;
        internal System.Windows.Forms.TextBox textBoxPassword;
        internal System.Windows.Forms.Button buttonLogin;
        internal System.Windows.Forms.DataGridView dataGridViewBase;
        internal System.Windows.Forms.Label labelFrom;
        internal System.Windows.Forms.DateTimePicker dateTimePickerFrom;
        internal System.Windows.Forms.Label labelTo;
        internal System.Windows.Forms.DateTimePicker dateTimePickerTo;
        internal System.Windows.Forms.CheckBox checkBoxOverwrite;
        internal System.Windows.Forms.Button buttonExport;
        internal System.Windows.Forms.Button buttonOpenDir;
    }
}
