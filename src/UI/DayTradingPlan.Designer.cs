namespace Solid.Metastock.UI
{
    partial class DayTradingPlan
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DayTradingPlan));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.bSymbol = new System.Windows.Forms.ToolStripDropDownButton();
            this.lbDate = new System.Windows.Forms.ToolStripLabel();
            this.bPreviousDay = new System.Windows.Forms.ToolStripButton();
            this.bNextDay = new System.Windows.Forms.ToolStripButton();
            this.bToday = new System.Windows.Forms.ToolStripButton();
            this.bShowChart = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gv = new System.Windows.Forms.DataGridView();
            this.cId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cHasAnnotation = new System.Windows.Forms.DataGridViewImageColumn();
            this.cStartAt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cEndAt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cPlanName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cDirection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cEntryPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cStopLossPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cTargets = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtAnnotation = new System.Windows.Forms.TextBox();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bSymbol,
            this.lbDate,
            this.bPreviousDay,
            this.bNextDay,
            this.bToday,
            this.bShowChart});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(618, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // bSymbol
            // 
            this.bSymbol.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bSymbol.Image = ((System.Drawing.Image)(resources.GetObject("bSymbol.Image")));
            this.bSymbol.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bSymbol.Name = "bSymbol";
            this.bSymbol.Size = new System.Drawing.Size(75, 22);
            this.bSymbol.Text = "Loading ...";
            // 
            // lbDate
            // 
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(31, 22);
            this.lbDate.Text = "Date";
            // 
            // bPreviousDay
            // 
            this.bPreviousDay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bPreviousDay.Image = global::Solid.Metastock.Properties.Resources.LeftArrow;
            this.bPreviousDay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bPreviousDay.Name = "bPreviousDay";
            this.bPreviousDay.Size = new System.Drawing.Size(23, 22);
            this.bPreviousDay.Text = "toolStripButton1";
            this.bPreviousDay.Click += new System.EventHandler(this.SelectPreviousDay);
            // 
            // bNextDay
            // 
            this.bNextDay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bNextDay.Image = global::Solid.Metastock.Properties.Resources.RightArrow;
            this.bNextDay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bNextDay.Name = "bNextDay";
            this.bNextDay.Size = new System.Drawing.Size(23, 22);
            this.bNextDay.Text = "toolStripButton2";
            this.bNextDay.Click += new System.EventHandler(this.SelectNextDay);
            // 
            // bToday
            // 
            this.bToday.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bToday.Image = ((System.Drawing.Image)(resources.GetObject("bToday.Image")));
            this.bToday.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bToday.Name = "bToday";
            this.bToday.Size = new System.Drawing.Size(44, 22);
            this.bToday.Text = "Today";
            this.bToday.Click += new System.EventHandler(this.bToday_Click);
            // 
            // bShowChart
            // 
            this.bShowChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bShowChart.Image = ((System.Drawing.Image)(resources.GetObject("bShowChart.Image")));
            this.bShowChart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bShowChart.Name = "bShowChart";
            this.bShowChart.Size = new System.Drawing.Size(72, 22);
            this.bShowChart.Text = "Show Chart";
            this.bShowChart.Click += new System.EventHandler(this.bShowChart_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gv);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtAnnotation);
            this.splitContainer1.Size = new System.Drawing.Size(618, 264);
            this.splitContainer1.SplitterDistance = 174;
            this.splitContainer1.TabIndex = 1;
            // 
            // gv
            // 
            this.gv.AllowUserToAddRows = false;
            this.gv.AllowUserToDeleteRows = false;
            this.gv.AllowUserToOrderColumns = true;
            this.gv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cId,
            this.cHasAnnotation,
            this.cStartAt,
            this.cEndAt,
            this.cPlanName,
            this.cDirection,
            this.cEntryPrice,
            this.cStopLossPrice,
            this.cTargets});
            this.gv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gv.Location = new System.Drawing.Point(0, 0);
            this.gv.MultiSelect = false;
            this.gv.Name = "gv";
            this.gv.ReadOnly = true;
            this.gv.RowHeadersWidth = 4;
            this.gv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gv.Size = new System.Drawing.Size(618, 174);
            this.gv.TabIndex = 1;
            // 
            // cId
            // 
            this.cId.HeaderText = "Id";
            this.cId.Name = "cId";
            this.cId.ReadOnly = true;
            this.cId.Visible = false;
            // 
            // cHasAnnotation
            // 
            this.cHasAnnotation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.cHasAnnotation.HeaderText = "";
            this.cHasAnnotation.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.cHasAnnotation.MinimumWidth = 16;
            this.cHasAnnotation.Name = "cHasAnnotation";
            this.cHasAnnotation.ReadOnly = true;
            this.cHasAnnotation.Width = 16;
            // 
            // cStartAt
            // 
            this.cStartAt.HeaderText = "Start At";
            this.cStartAt.Name = "cStartAt";
            this.cStartAt.ReadOnly = true;
            // 
            // cEndAt
            // 
            this.cEndAt.HeaderText = "End At";
            this.cEndAt.Name = "cEndAt";
            this.cEndAt.ReadOnly = true;
            // 
            // cPlanName
            // 
            this.cPlanName.HeaderText = "Plan";
            this.cPlanName.Name = "cPlanName";
            this.cPlanName.ReadOnly = true;
            // 
            // cDirection
            // 
            this.cDirection.HeaderText = "Direction";
            this.cDirection.Name = "cDirection";
            this.cDirection.ReadOnly = true;
            // 
            // cEntryPrice
            // 
            this.cEntryPrice.HeaderText = "EntryPrice";
            this.cEntryPrice.Name = "cEntryPrice";
            this.cEntryPrice.ReadOnly = true;
            // 
            // cStopLossPrice
            // 
            this.cStopLossPrice.HeaderText = "Stop Loss Price";
            this.cStopLossPrice.Name = "cStopLossPrice";
            this.cStopLossPrice.ReadOnly = true;
            // 
            // cTargets
            // 
            this.cTargets.HeaderText = "Target Prices";
            this.cTargets.Name = "cTargets";
            this.cTargets.ReadOnly = true;
            // 
            // txtAnnotation
            // 
            this.txtAnnotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtAnnotation.Location = new System.Drawing.Point(0, 0);
            this.txtAnnotation.Multiline = true;
            this.txtAnnotation.Name = "txtAnnotation";
            this.txtAnnotation.Size = new System.Drawing.Size(618, 86);
            this.txtAnnotation.TabIndex = 0;
            // 
            // DayTradingPlan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(618, 289);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DayTradingPlan";
            this.Text = "Northwind Diagnostic Day Trading Plan";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton bSymbol;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView gv;
        private System.Windows.Forms.DataGridViewTextBoxColumn cId;
        private System.Windows.Forms.DataGridViewImageColumn cHasAnnotation;
        private System.Windows.Forms.DataGridViewTextBoxColumn cStartAt;
        private System.Windows.Forms.DataGridViewTextBoxColumn cEndAt;
        private System.Windows.Forms.DataGridViewTextBoxColumn cPlanName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cDirection;
        private System.Windows.Forms.DataGridViewTextBoxColumn cEntryPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn cStopLossPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn cTargets;
        private System.Windows.Forms.TextBox txtAnnotation;
        private System.Windows.Forms.ToolStripLabel lbDate;
        private System.Windows.Forms.ToolStripButton bPreviousDay;
        private System.Windows.Forms.ToolStripButton bNextDay;
        private System.Windows.Forms.ToolStripButton bToday;
        private System.Windows.Forms.ToolStripButton bShowChart;
    }
}
