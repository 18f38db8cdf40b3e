namespace Solid.Metastock.UI
{
    partial class Chart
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
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StockSeriesLabel stockSeriesLabel1 = new DevExpress.XtraCharts.StockSeriesLabel();
            DevExpress.XtraCharts.StockSeriesView stockSeriesView1 = new DevExpress.XtraCharts.StockSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel3 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView3 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel4 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView4 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series6 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel5 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView5 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series7 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel6 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView6 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.StockSeriesLabel stockSeriesLabel2 = new DevExpress.XtraCharts.StockSeriesLabel();
            DevExpress.XtraCharts.StockSeriesView stockSeriesView2 = new DevExpress.XtraCharts.StockSeriesView();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Chart));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lbSubscriptionState = new System.Windows.Forms.ToolStripStatusLabel();
            this.c = new DevExpress.XtraCharts.ChartControl();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stockSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stockSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stockSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stockSeriesView2)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbSubscriptionState});
            this.statusStrip1.Location = new System.Drawing.Point(0, 274);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(433, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lbSubscriptionState
            // 
            this.lbSubscriptionState.Name = "lbSubscriptionState";
            this.lbSubscriptionState.Size = new System.Drawing.Size(86, 17);
            this.lbSubscriptionState.Text = "Not connected";
            // 
            // c
            // 
            this.c.CrosshairOptions.ShowArgumentLabels = true;
            this.c.CrosshairOptions.ShowArgumentLine = true;
            this.c.CrosshairOptions.ShowOnlyInFocusedPane = false;
            this.c.CrosshairOptions.ShowValueLabels = true;
            this.c.CrosshairOptions.ShowValueLine = true;
            xyDiagram1.AxisX.DateTimeGridAlignment = DevExpress.XtraCharts.DateTimeMeasurementUnit.Minute;
            xyDiagram1.AxisX.DateTimeMeasureUnit = DevExpress.XtraCharts.DateTimeMeasurementUnit.Minute;
            xyDiagram1.AxisX.DateTimeOptions.Format = DevExpress.XtraCharts.DateTimeFormat.General;
            xyDiagram1.AxisX.GridSpacing = 20D;
            xyDiagram1.AxisX.GridSpacingAuto = false;
            xyDiagram1.AxisX.Label.Angle = 315;
            xyDiagram1.AxisX.Label.ResolveOverlappingOptions.AllowStagger = false;
            xyDiagram1.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram1.AxisX.Range.SideMarginsEnabled = true;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.Alignment = DevExpress.XtraCharts.AxisAlignment.Far;
            xyDiagram1.AxisY.GridLines.Visible = false;
            xyDiagram1.AxisY.Range.AlwaysShowZeroLevel = false;
            xyDiagram1.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram1.AxisY.Range.SideMarginsEnabled = true;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.EnableAxisXScrolling = true;
            xyDiagram1.EnableAxisXZooming = true;
            this.c.Diagram = xyDiagram1;
            this.c.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c.Legend.Visible = false;
            this.c.Location = new System.Drawing.Point(0, 0);
            this.c.Name = "c";
            this.c.PaletteName = "Concourse";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series1.Label = stockSeriesLabel1;
            series1.Name = "Price";
            series1.SeriesPointsSorting = DevExpress.XtraCharts.SortingMode.Ascending;
            series1.ShowInLegend = false;
            stockSeriesView1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            stockSeriesView1.LevelLineLength = 4D;
            stockSeriesView1.LineThickness = 1;
            series1.View = stockSeriesView1;
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series2.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            series2.CrosshairHighlightPoints = DevExpress.Utils.DefaultBoolean.False;
            series2.CrosshairLabelVisibility = DevExpress.Utils.DefaultBoolean.False;
            pointSeriesLabel1.LineVisible = true;
            series2.Label = pointSeriesLabel1;
            series2.Name = "LongEntryFormat";
            series2.ShowInLegend = false;
            series2.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.False;
            series2.TopNOptions.Enabled = true;
            lineSeriesView1.Color = System.Drawing.Color.Green;
            lineSeriesView1.LineStyle.Thickness = 3;
            lineSeriesView1.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series2.View = lineSeriesView1;
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series3.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            series3.CrosshairHighlightPoints = DevExpress.Utils.DefaultBoolean.False;
            series3.CrosshairLabelVisibility = DevExpress.Utils.DefaultBoolean.False;
            pointSeriesLabel2.LineVisible = true;
            series3.Label = pointSeriesLabel2;
            series3.Name = "LongStopFormat";
            series3.ShowInLegend = false;
            series3.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.False;
            series3.TopNOptions.Enabled = true;
            lineSeriesView2.Color = System.Drawing.Color.Orange;
            lineSeriesView2.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            lineSeriesView2.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series3.View = lineSeriesView2;
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series4.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            series4.CrosshairHighlightPoints = DevExpress.Utils.DefaultBoolean.False;
            series4.CrosshairLabelVisibility = DevExpress.Utils.DefaultBoolean.False;
            pointSeriesLabel3.LineVisible = true;
            series4.Label = pointSeriesLabel3;
            series4.Name = "LongTargetFormat";
            series4.ShowInLegend = false;
            series4.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.False;
            series4.TopNOptions.Enabled = true;
            lineSeriesView3.Color = System.Drawing.Color.Green;
            lineSeriesView3.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            lineSeriesView3.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series4.View = lineSeriesView3;
            series5.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series5.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            series5.CrosshairHighlightPoints = DevExpress.Utils.DefaultBoolean.False;
            series5.CrosshairLabelVisibility = DevExpress.Utils.DefaultBoolean.False;
            pointSeriesLabel4.LineVisible = true;
            series5.Label = pointSeriesLabel4;
            series5.Name = "ShortEntryFormat";
            series5.ShowInLegend = false;
            series5.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.False;
            series5.TopNOptions.Enabled = true;
            lineSeriesView4.Color = System.Drawing.Color.Red;
            lineSeriesView4.LineStyle.Thickness = 3;
            lineSeriesView4.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series5.View = lineSeriesView4;
            series6.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series6.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            series6.CrosshairHighlightPoints = DevExpress.Utils.DefaultBoolean.False;
            series6.CrosshairLabelVisibility = DevExpress.Utils.DefaultBoolean.False;
            pointSeriesLabel5.LineVisible = true;
            series6.Label = pointSeriesLabel5;
            series6.Name = "ShortTargetFormat";
            series6.ShowInLegend = false;
            series6.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.False;
            series6.TopNOptions.Enabled = true;
            lineSeriesView5.Color = System.Drawing.Color.Red;
            lineSeriesView5.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            lineSeriesView5.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series6.View = lineSeriesView5;
            series7.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series7.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            series7.CrosshairHighlightPoints = DevExpress.Utils.DefaultBoolean.False;
            series7.CrosshairLabelVisibility = DevExpress.Utils.DefaultBoolean.False;
            pointSeriesLabel6.LineVisible = true;
            series7.Label = pointSeriesLabel6;
            series7.Name = "ShortStopFormat";
            series7.ShowInLegend = false;
            series7.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.False;
            series7.TopNOptions.Enabled = true;
            lineSeriesView6.Color = System.Drawing.Color.Orange;
            lineSeriesView6.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            lineSeriesView6.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series7.View = lineSeriesView6;
            this.c.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2,
        series3,
        series4,
        series5,
        series6,
        series7};
            this.c.SeriesTemplate.Label = stockSeriesLabel2;
            this.c.SeriesTemplate.View = stockSeriesView2;
            this.c.Size = new System.Drawing.Size(433, 274);
            this.c.TabIndex = 2;
            // 
            // Chart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 296);
            this.Controls.Add(this.c);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Chart";
            this.Text = "Chart";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stockSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stockSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stockSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stockSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraCharts.ChartControl c;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lbSubscriptionState;
    }
}
