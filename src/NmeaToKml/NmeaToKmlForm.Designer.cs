namespace FenneVan.NmeaToKml {
    partial class NmeaToKmlForm {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NmeaToKmlForm));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            OpenNmeaButton = new System.Windows.Forms.Button();
            PasteKmlPathButton = new System.Windows.Forms.Button();
            BrowseKmlFileButton = new System.Windows.Forms.Button();
            KmlFilePathEdit = new System.Windows.Forms.TextBox();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            MyToolTips = new System.Windows.Forms.ToolTip(components);
            OpenKmlButton = new System.Windows.Forms.Button();
            ConvertButton = new System.Windows.Forms.Button();
            PasteNmeaPathButton = new System.Windows.Forms.Button();
            BrowseNmeaFileButton = new System.Windows.Forms.Button();
            PieChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            TitleEdit = new System.Windows.Forms.TextBox();
            label7 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            DateTimeRange = new Controls.RangeSlider();
            label2 = new System.Windows.Forms.Label();
            OpenKmlAfterConvertCheck = new System.Windows.Forms.CheckBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            lineStylePanel7 = new Controls.LineStylePanel();
            lineStylePanel6 = new Controls.LineStylePanel();
            lineStylePanel5 = new Controls.LineStylePanel();
            lineStylePanel4 = new Controls.LineStylePanel();
            lineStylePanel3 = new Controls.LineStylePanel();
            lineStylePanel2 = new Controls.LineStylePanel();
            lineStylePanel1 = new Controls.LineStylePanel();
            NmeaFilePathEdit = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)PieChart).BeginInit();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // OpenNmeaButton
            // 
            OpenNmeaButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            OpenNmeaButton.Image = (System.Drawing.Image)resources.GetObject("OpenNmeaButton.Image");
            OpenNmeaButton.Location = new System.Drawing.Point(769, 15);
            OpenNmeaButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            OpenNmeaButton.Name = "OpenNmeaButton";
            OpenNmeaButton.Size = new System.Drawing.Size(43, 28);
            OpenNmeaButton.TabIndex = 18;
            MyToolTips.SetToolTip(OpenNmeaButton, "選択されているNMEAファイルを開きます。");
            OpenNmeaButton.UseVisualStyleBackColor = true;
            OpenNmeaButton.Click += OpenNmeaButton_Click;
            // 
            // PasteKmlPathButton
            // 
            PasteKmlPathButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            PasteKmlPathButton.Image = (System.Drawing.Image)resources.GetObject("PasteKmlPathButton.Image");
            PasteKmlPathButton.Location = new System.Drawing.Point(719, 49);
            PasteKmlPathButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            PasteKmlPathButton.Name = "PasteKmlPathButton";
            PasteKmlPathButton.Size = new System.Drawing.Size(43, 28);
            PasteKmlPathButton.TabIndex = 20;
            MyToolTips.SetToolTip(PasteKmlPathButton, "クリップボードからKMLファイルパスを設定します。");
            PasteKmlPathButton.UseVisualStyleBackColor = true;
            PasteKmlPathButton.Click += PasteKmlPathButton_Click;
            // 
            // BrowseKmlFileButton
            // 
            BrowseKmlFileButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            BrowseKmlFileButton.Image = (System.Drawing.Image)resources.GetObject("BrowseKmlFileButton.Image");
            BrowseKmlFileButton.Location = new System.Drawing.Point(669, 49);
            BrowseKmlFileButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            BrowseKmlFileButton.Name = "BrowseKmlFileButton";
            BrowseKmlFileButton.Size = new System.Drawing.Size(43, 28);
            BrowseKmlFileButton.TabIndex = 19;
            MyToolTips.SetToolTip(BrowseKmlFileButton, "KMLファイルを選択するためのKMLファイル一覧を表示します。");
            BrowseKmlFileButton.UseVisualStyleBackColor = true;
            BrowseKmlFileButton.Click += BrowseKmlFileButton_Click;
            // 
            // KmlFilePathEdit
            // 
            KmlFilePathEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            KmlFilePathEdit.Location = new System.Drawing.Point(141, 50);
            KmlFilePathEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            KmlFilePathEdit.Name = "KmlFilePathEdit";
            KmlFilePathEdit.ReadOnly = true;
            KmlFilePathEdit.Size = new System.Drawing.Size(522, 23);
            KmlFilePathEdit.TabIndex = 13;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(12, 54);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(114, 15);
            label6.TabIndex = 12;
            label6.Text = "出力先KMLファイル：";
            // 
            // label5
            // 
            label5.BackColor = System.Drawing.SystemColors.ControlDark;
            label5.ForeColor = System.Drawing.SystemColors.HighlightText;
            label5.Location = new System.Drawing.Point(345, 29);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(60, 25);
            label5.TabIndex = 1;
            label5.Text = "データ数";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            label4.BackColor = System.Drawing.SystemColors.ControlDark;
            label4.ForeColor = System.Drawing.SystemColors.HighlightText;
            label4.Location = new System.Drawing.Point(237, 29);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(100, 25);
            label4.TabIndex = 1;
            label4.Text = "線幅";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OpenKmlButton
            // 
            OpenKmlButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            OpenKmlButton.Image = (System.Drawing.Image)resources.GetObject("OpenKmlButton.Image");
            OpenKmlButton.Location = new System.Drawing.Point(769, 49);
            OpenKmlButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            OpenKmlButton.Name = "OpenKmlButton";
            OpenKmlButton.Size = new System.Drawing.Size(43, 28);
            OpenKmlButton.TabIndex = 17;
            MyToolTips.SetToolTip(OpenKmlButton, "選択されているKMLファイルを開きます。");
            OpenKmlButton.UseVisualStyleBackColor = true;
            OpenKmlButton.Click += OpenKmlButton_Click;
            // 
            // ConvertButton
            // 
            ConvertButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ConvertButton.Location = new System.Drawing.Point(464, 410);
            ConvertButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            ConvertButton.Name = "ConvertButton";
            ConvertButton.Size = new System.Drawing.Size(348, 35);
            ConvertButton.TabIndex = 23;
            ConvertButton.Text = "KMLファイルを作成";
            MyToolTips.SetToolTip(ConvertButton, "入力元NMEAファイルから出力先KMLファイルを作成します。");
            ConvertButton.UseVisualStyleBackColor = true;
            ConvertButton.Click += ConvertButton_Click;
            // 
            // PasteNmeaPathButton
            // 
            PasteNmeaPathButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            PasteNmeaPathButton.Image = (System.Drawing.Image)resources.GetObject("PasteNmeaPathButton.Image");
            PasteNmeaPathButton.Location = new System.Drawing.Point(719, 15);
            PasteNmeaPathButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            PasteNmeaPathButton.Name = "PasteNmeaPathButton";
            PasteNmeaPathButton.Size = new System.Drawing.Size(43, 28);
            PasteNmeaPathButton.TabIndex = 16;
            MyToolTips.SetToolTip(PasteNmeaPathButton, "クリップボードからNMAファイルパスを設定します。");
            PasteNmeaPathButton.UseVisualStyleBackColor = true;
            PasteNmeaPathButton.Click += PasteNmeaPathButton_Click;
            // 
            // BrowseNmeaFileButton
            // 
            BrowseNmeaFileButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            BrowseNmeaFileButton.Image = (System.Drawing.Image)resources.GetObject("BrowseNmeaFileButton.Image");
            BrowseNmeaFileButton.Location = new System.Drawing.Point(669, 15);
            BrowseNmeaFileButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            BrowseNmeaFileButton.Name = "BrowseNmeaFileButton";
            BrowseNmeaFileButton.Size = new System.Drawing.Size(43, 28);
            BrowseNmeaFileButton.TabIndex = 15;
            MyToolTips.SetToolTip(BrowseNmeaFileButton, "NMEAファイルを選択するためのNMEAファイル一覧を表示します。");
            BrowseNmeaFileButton.UseVisualStyleBackColor = true;
            BrowseNmeaFileButton.Click += BrowseNmeaFileButton_Click;
            // 
            // PieChart
            // 
            PieChart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chartArea1.Name = "ChartArea1";
            PieChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            PieChart.Legends.Add(legend1);
            PieChart.Location = new System.Drawing.Point(464, 230);
            PieChart.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            PieChart.Name = "PieChart";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            PieChart.Series.Add(series1);
            PieChart.Size = new System.Drawing.Size(348, 145);
            PieChart.TabIndex = 27;
            // 
            // TitleEdit
            // 
            TitleEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            TitleEdit.Location = new System.Drawing.Point(464, 199);
            TitleEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            TitleEdit.Name = "TitleEdit";
            TitleEdit.Size = new System.Drawing.Size(348, 23);
            TitleEdit.TabIndex = 25;
            TitleEdit.Text = "QZNEO Evalutaion Data";
            // 
            // label7
            // 
            label7.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(461, 180);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(42, 15);
            label7.TabIndex = 24;
            label7.Text = "タイトル";
            // 
            // label3
            // 
            label3.BackColor = System.Drawing.SystemColors.ControlDark;
            label3.ForeColor = System.Drawing.SystemColors.HighlightText;
            label3.Location = new System.Drawing.Point(179, 29);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(52, 25);
            label3.TabIndex = 1;
            label3.Text = "色";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox2
            // 
            groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox2.Controls.Add(DateTimeRange);
            groupBox2.Location = new System.Drawing.Point(16, 85);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new System.Windows.Forms.Padding(15, 4, 15, 4);
            groupBox2.Size = new System.Drawing.Size(796, 84);
            groupBox2.TabIndex = 22;
            groupBox2.TabStop = false;
            groupBox2.Text = "変換対象期間";
            // 
            // DateTimeRange
            // 
            DateTimeRange.Dock = System.Windows.Forms.DockStyle.Fill;
            DateTimeRange.Location = new System.Drawing.Point(15, 20);
            DateTimeRange.Margin = new System.Windows.Forms.Padding(0);
            DateTimeRange.MaxValue = 100L;
            DateTimeRange.MinValue = 0L;
            DateTimeRange.Name = "DateTimeRange";
            DateTimeRange.SelEnd = 80L;
            DateTimeRange.SelStart = 20L;
            DateTimeRange.Size = new System.Drawing.Size(766, 60);
            DateTimeRange.TabIndex = 0;
            // 
            // label2
            // 
            label2.BackColor = System.Drawing.SystemColors.ControlDark;
            label2.ForeColor = System.Drawing.SystemColors.HighlightText;
            label2.Location = new System.Drawing.Point(7, 29);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(166, 25);
            label2.TabIndex = 1;
            label2.Text = "測位品質";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OpenKmlAfterConvertCheck
            // 
            OpenKmlAfterConvertCheck.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            OpenKmlAfterConvertCheck.AutoSize = true;
            OpenKmlAfterConvertCheck.Location = new System.Drawing.Point(464, 383);
            OpenKmlAfterConvertCheck.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            OpenKmlAfterConvertCheck.Name = "OpenKmlAfterConvertCheck";
            OpenKmlAfterConvertCheck.Size = new System.Drawing.Size(209, 19);
            OpenKmlAfterConvertCheck.TabIndex = 26;
            OpenKmlAfterConvertCheck.Text = "作成されたKMLファイルを自動的に開く";
            OpenKmlAfterConvertCheck.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            groupBox1.Controls.Add(lineStylePanel7);
            groupBox1.Controls.Add(lineStylePanel6);
            groupBox1.Controls.Add(lineStylePanel5);
            groupBox1.Controls.Add(lineStylePanel4);
            groupBox1.Controls.Add(lineStylePanel3);
            groupBox1.Controls.Add(lineStylePanel2);
            groupBox1.Controls.Add(lineStylePanel1);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label2);
            groupBox1.Location = new System.Drawing.Point(16, 177);
            groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            groupBox1.Size = new System.Drawing.Size(429, 268);
            groupBox1.TabIndex = 21;
            groupBox1.TabStop = false;
            groupBox1.Text = "測位品質別描画設定";
            // 
            // lineStylePanel7
            // 
            lineStylePanel7.Color = System.Drawing.SystemColors.Control;
            lineStylePanel7.Count = 0;
            lineStylePanel7.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lineStylePanel7.LineWidth = 0;
            lineStylePanel7.Location = new System.Drawing.Point(10, 218);
            lineStylePanel7.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            lineStylePanel7.Name = "lineStylePanel7";
            lineStylePanel7.Size = new System.Drawing.Size(407, 28);
            lineStylePanel7.TabIndex = 3;
            lineStylePanel7.Title = "6 推測測位";
            lineStylePanel7.Visibility = false;
            lineStylePanel7.Load += NmeaToKmlForm_Load;
            // 
            // lineStylePanel6
            // 
            lineStylePanel6.Color = System.Drawing.SystemColors.Control;
            lineStylePanel6.Count = 0;
            lineStylePanel6.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lineStylePanel6.LineWidth = 0;
            lineStylePanel6.Location = new System.Drawing.Point(10, 191);
            lineStylePanel6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            lineStylePanel6.Name = "lineStylePanel6";
            lineStylePanel6.Size = new System.Drawing.Size(407, 28);
            lineStylePanel6.TabIndex = 2;
            lineStylePanel6.Title = "5 RTK float";
            lineStylePanel6.Visibility = false;
            // 
            // lineStylePanel5
            // 
            lineStylePanel5.Color = System.Drawing.SystemColors.Control;
            lineStylePanel5.Count = 0;
            lineStylePanel5.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lineStylePanel5.LineWidth = 0;
            lineStylePanel5.Location = new System.Drawing.Point(10, 164);
            lineStylePanel5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            lineStylePanel5.Name = "lineStylePanel5";
            lineStylePanel5.Size = new System.Drawing.Size(407, 28);
            lineStylePanel5.TabIndex = 2;
            lineStylePanel5.Title = "4 RTK fixed";
            lineStylePanel5.Visibility = false;
            // 
            // lineStylePanel4
            // 
            lineStylePanel4.Color = System.Drawing.SystemColors.Control;
            lineStylePanel4.Count = 0;
            lineStylePanel4.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lineStylePanel4.LineWidth = 0;
            lineStylePanel4.Location = new System.Drawing.Point(10, 137);
            lineStylePanel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            lineStylePanel4.Name = "lineStylePanel4";
            lineStylePanel4.Size = new System.Drawing.Size(407, 28);
            lineStylePanel4.TabIndex = 2;
            lineStylePanel4.Title = "3 PPS測位";
            lineStylePanel4.Visibility = false;
            // 
            // lineStylePanel3
            // 
            lineStylePanel3.Color = System.Drawing.SystemColors.Control;
            lineStylePanel3.Count = 0;
            lineStylePanel3.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lineStylePanel3.LineWidth = 0;
            lineStylePanel3.Location = new System.Drawing.Point(10, 110);
            lineStylePanel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            lineStylePanel3.Name = "lineStylePanel3";
            lineStylePanel3.Size = new System.Drawing.Size(407, 28);
            lineStylePanel3.TabIndex = 2;
            lineStylePanel3.Title = "2 相対測位";
            lineStylePanel3.Visibility = false;
            // 
            // lineStylePanel2
            // 
            lineStylePanel2.Color = System.Drawing.SystemColors.Control;
            lineStylePanel2.Count = 0;
            lineStylePanel2.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lineStylePanel2.LineWidth = 0;
            lineStylePanel2.Location = new System.Drawing.Point(10, 84);
            lineStylePanel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            lineStylePanel2.Name = "lineStylePanel2";
            lineStylePanel2.Size = new System.Drawing.Size(407, 28);
            lineStylePanel2.TabIndex = 2;
            lineStylePanel2.Title = "1 単独測位";
            lineStylePanel2.Visibility = false;
            // 
            // lineStylePanel1
            // 
            lineStylePanel1.Color = System.Drawing.SystemColors.Control;
            lineStylePanel1.Count = 0;
            lineStylePanel1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lineStylePanel1.LineWidth = 0;
            lineStylePanel1.Location = new System.Drawing.Point(10, 57);
            lineStylePanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            lineStylePanel1.Name = "lineStylePanel1";
            lineStylePanel1.Size = new System.Drawing.Size(407, 28);
            lineStylePanel1.TabIndex = 2;
            lineStylePanel1.Title = "0 未測位";
            lineStylePanel1.Visibility = false;
            // 
            // NmeaFilePathEdit
            // 
            NmeaFilePathEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            NmeaFilePathEdit.Location = new System.Drawing.Point(141, 15);
            NmeaFilePathEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            NmeaFilePathEdit.Name = "NmeaFilePathEdit";
            NmeaFilePathEdit.ReadOnly = true;
            NmeaFilePathEdit.Size = new System.Drawing.Size(522, 23);
            NmeaFilePathEdit.TabIndex = 14;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 19);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(116, 15);
            label1.TabIndex = 11;
            label1.Text = "入力元NMEAファイル:";
            // 
            // NmeaToKmlForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(OpenNmeaButton);
            Controls.Add(PasteKmlPathButton);
            Controls.Add(BrowseKmlFileButton);
            Controls.Add(KmlFilePathEdit);
            Controls.Add(label6);
            Controls.Add(PieChart);
            Controls.Add(TitleEdit);
            Controls.Add(label7);
            Controls.Add(OpenKmlButton);
            Controls.Add(groupBox2);
            Controls.Add(OpenKmlAfterConvertCheck);
            Controls.Add(ConvertButton);
            Controls.Add(groupBox1);
            Controls.Add(PasteNmeaPathButton);
            Controls.Add(BrowseNmeaFileButton);
            Controls.Add(NmeaFilePathEdit);
            Controls.Add(label1);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Name = "NmeaToKmlForm";
            Size = new System.Drawing.Size(832, 459);
            ((System.ComponentModel.ISupportInitialize)PieChart).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button OpenNmeaButton;
        private System.Windows.Forms.ToolTip MyToolTips;
        private System.Windows.Forms.Button PasteKmlPathButton;
        private System.Windows.Forms.Button BrowseKmlFileButton;
        private System.Windows.Forms.TextBox KmlFilePathEdit;
        private System.Windows.Forms.Label label6;
        private FenneVan.Controls.LineStylePanel[] LineStylePanels = new Controls.LineStylePanel[7];
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button OpenKmlButton;
        private System.Windows.Forms.Button ConvertButton;
        private System.Windows.Forms.Button PasteNmeaPathButton;
        private System.Windows.Forms.Button BrowseNmeaFileButton;
        private System.Windows.Forms.DataVisualization.Charting.Chart PieChart;
        private System.Windows.Forms.TextBox TitleEdit;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private FenneVan.Controls.LineStylePanel lineStylePanel6;
        private FenneVan.Controls.LineStylePanel lineStylePanel5;
        private FenneVan.Controls.LineStylePanel lineStylePanel4;
        private FenneVan.Controls.LineStylePanel lineStylePanel3;
        private FenneVan.Controls.LineStylePanel lineStylePanel2;
        private FenneVan.Controls.LineStylePanel lineStylePanel1;
        private System.Windows.Forms.CheckBox OpenKmlAfterConvertCheck;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox NmeaFilePathEdit;
        private System.Windows.Forms.Label label1;
        private FenneVan.Controls.RangeSlider DateTimeRange;
        private FenneVan.Controls.LineStylePanel lineStylePanel7;
    }
}
