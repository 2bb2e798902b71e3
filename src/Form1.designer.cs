namespace AutoUpdateApp
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.labToolStripStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.labToolStripUpdateCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.labToolStripUpdateSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.panButtonGroup = new System.Windows.Forms.FlowLayoutPanel();
            this.btnUpdated = new System.Windows.Forms.Button();
            this.btnUnUpdate = new System.Windows.Forms.Button();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnUninstall = new System.Windows.Forms.Button();
            this.gridUpdate = new System.Windows.Forms.DataGridView();
            this.colChoose = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSupport = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.statusStrip.SuspendLayout();
            this.panButtonGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUpdate)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labToolStripStatus,
            this.labToolStripUpdateCount,
            this.labToolStripUpdateSize,
            this.toolStripProgress});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip.Location = new System.Drawing.Point(0, 343);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(792, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip";
            // 
            // labToolStripStatus
            // 
            this.labToolStripStatus.AutoSize = false;
            this.labToolStripStatus.Name = "labToolStripStatus";
            this.labToolStripStatus.Size = new System.Drawing.Size(300, 17);
            this.labToolStripStatus.Text = "Current Action :";
            this.labToolStripStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labToolStripUpdateCount
            // 
            this.labToolStripUpdateCount.AutoSize = false;
            this.labToolStripUpdateCount.Name = "labToolStripUpdateCount";
            this.labToolStripUpdateCount.Size = new System.Drawing.Size(100, 17);
            this.labToolStripUpdateCount.Text = "Count : 0/0";
            this.labToolStripUpdateCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labToolStripUpdateSize
            // 
            this.labToolStripUpdateSize.AutoSize = false;
            this.labToolStripUpdateSize.Name = "labToolStripUpdateSize";
            this.labToolStripUpdateSize.Size = new System.Drawing.Size(150, 17);
            this.labToolStripUpdateSize.Text = "Size : 0/0";
            this.labToolStripUpdateSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgress
            // 
            this.toolStripProgress.AutoSize = false;
            this.toolStripProgress.Name = "toolStripProgress";
            this.toolStripProgress.Size = new System.Drawing.Size(220, 16);
            // 
            // panButtonGroup
            // 
            this.panButtonGroup.Controls.Add(this.btnUpdated);
            this.panButtonGroup.Controls.Add(this.btnUnUpdate);
            this.panButtonGroup.Controls.Add(this.btnInstall);
            this.panButtonGroup.Controls.Add(this.btnUninstall);
            this.panButtonGroup.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panButtonGroup.Location = new System.Drawing.Point(0, 313);
            this.panButtonGroup.Name = "panButtonGroup";
            this.panButtonGroup.Size = new System.Drawing.Size(792, 30);
            this.panButtonGroup.TabIndex = 1;
            // 
            // btnUpdated
            // 
            this.btnUpdated.Location = new System.Drawing.Point(3, 3);
            this.btnUpdated.Name = "btnUpdated";
            this.btnUpdated.Size = new System.Drawing.Size(100, 23);
            this.btnUpdated.TabIndex = 0;
            this.btnUpdated.Text = "Get Updated";
            this.btnUpdated.UseVisualStyleBackColor = true;
            this.btnUpdated.Click += new System.EventHandler(this.btnUpdated_Click);
            // 
            // btnUnUpdate
            // 
            this.btnUnUpdate.Location = new System.Drawing.Point(109, 3);
            this.btnUnUpdate.Name = "btnUnUpdate";
            this.btnUnUpdate.Size = new System.Drawing.Size(100, 23);
            this.btnUnUpdate.TabIndex = 1;
            this.btnUnUpdate.Text = "Get UnUpdate";
            this.btnUnUpdate.UseVisualStyleBackColor = true;
            this.btnUnUpdate.Click += new System.EventHandler(this.btnUnUpdate_Click);
            // 
            // btnInstall
            // 
            this.btnInstall.Enabled = false;
            this.btnInstall.Location = new System.Drawing.Point(215, 3);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(100, 23);
            this.btnInstall.TabIndex = 2;
            this.btnInstall.Text = "Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // btnUninstall
            // 
            this.btnUninstall.Enabled = false;
            this.btnUninstall.Location = new System.Drawing.Point(321, 3);
            this.btnUninstall.Name = "btnUninstall";
            this.btnUninstall.Size = new System.Drawing.Size(100, 23);
            this.btnUninstall.TabIndex = 3;
            this.btnUninstall.Text = "Uninstall";
            this.btnUninstall.UseVisualStyleBackColor = true;
            this.btnUninstall.Click += new System.EventHandler(this.btnUninstall_Click);
            // 
            // gridUpdate
            // 
            this.gridUpdate.AllowUserToAddRows = false;
            this.gridUpdate.AllowUserToDeleteRows = false;
            this.gridUpdate.AllowUserToResizeRows = false;
            this.gridUpdate.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.gridUpdate.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridUpdate.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChoose,
            this.colTitle,
            this.colDate,
            this.colSupport,
            this.colSize});
            this.gridUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUpdate.Location = new System.Drawing.Point(0, 0);
            this.gridUpdate.MultiSelect = false;
            this.gridUpdate.Name = "gridUpdate";
            this.gridUpdate.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.gridUpdate.RowHeadersVisible = false;
            this.gridUpdate.RowTemplate.Height = 21;
            this.gridUpdate.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridUpdate.ShowCellErrors = false;
            this.gridUpdate.ShowEditingIcon = false;
            this.gridUpdate.ShowRowErrors = false;
            this.gridUpdate.Size = new System.Drawing.Size(792, 313);
            this.gridUpdate.TabIndex = 0;
            this.gridUpdate.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridUpdate_CellValueChanged);
            this.gridUpdate.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridUpdate_CellMouseClick);
            // 
            // colChoose
            // 
            this.colChoose.DataPropertyName = "Choose";
            this.colChoose.HeaderText = "";
            this.colChoose.Name = "colChoose";
            this.colChoose.ReadOnly = true;
            this.colChoose.Width = 20;
            // 
            // colTitle
            // 
            this.colTitle.DataPropertyName = "Title";
            this.colTitle.HeaderText = "Title";
            this.colTitle.Name = "colTitle";
            this.colTitle.ReadOnly = true;
            this.colTitle.Width = 300;
            // 
            // colDate
            // 
            this.colDate.DataPropertyName = "Date";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colDate.DefaultCellStyle = dataGridViewCellStyle1;
            this.colDate.HeaderText = "Date";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            // 
            // colSupport
            // 
            this.colSupport.DataPropertyName = "SupportUrl";
            this.colSupport.HeaderText = "Support";
            this.colSupport.Name = "colSupport";
            this.colSupport.ReadOnly = true;
            // 
            // colSize
            // 
            this.colSize.DataPropertyName = "Size";
            this.colSize.HeaderText = "Size";
            this.colSize.Name = "colSize";
            this.colSize.ReadOnly = true;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 365);
            this.Controls.Add(this.gridUpdate);
            this.Controls.Add(this.panButtonGroup);
            this.Controls.Add(this.statusStrip);
            this.Name = "Form1";
            this.Text = "AutoUpdateForm";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panButtonGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUpdate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel labToolStripStatus;
        private System.Windows.Forms.FlowLayoutPanel panButtonGroup;
        private System.Windows.Forms.Button btnUpdated;
        private System.Windows.Forms.Button btnUnUpdate;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnUninstall;
        private System.Windows.Forms.DataGridView gridUpdate;
        private System.Windows.Forms.ToolStripStatusLabel labToolStripUpdateCount;
        private System.Windows.Forms.ToolStripStatusLabel labToolStripUpdateSize;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgress;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colChoose;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSupport;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSize;
    }
}
