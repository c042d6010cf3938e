namespace Planet.Torvovel.TimeClock.Reporting
{
    partial class PickupChartReport
    {
        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickupChartReport));
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            this.textBoxDateEndLabel = new Telerik.Reporting.TextBox();
            this.textBoxPickupLabel = new Telerik.Reporting.TextBox();
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.textBox5 = new Telerik.Reporting.TextBox();
            this.pageHeader = new Telerik.Reporting.PageHeaderSection();
            this.textBox2 = new Telerik.Reporting.TextBox();
            this.pictureBox1 = new Telerik.Reporting.PictureBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.picturePickupChart = new Telerik.Reporting.PictureBox();
            this.textBoxDCInfoLabel = new Telerik.Reporting.TextBox();
            this.tableDCInfo = new Telerik.Reporting.Table();
            this.textBoxDateEndValue = new Telerik.Reporting.TextBox();
            this.textBoxPickupValue = new Telerik.Reporting.TextBox();
            this.textBox4 = new Telerik.Reporting.TextBox();
            this.textBox6 = new Telerik.Reporting.TextBox();
            this.pictureDCPieChart = new Telerik.Reporting.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // textBoxDateEndLabel
            // 
            this.textBoxDateEndLabel.Name = "textBoxDateEndLabel";
            this.textBoxDateEndLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3D), Telerik.Reporting.Drawing.Unit.Inch(0.29166668653488159D));
            this.textBoxDateEndLabel.Style.BackgroundColor = System.Drawing.Color.FromArgb(137, 145, 164);
            this.textBoxDateEndLabel.Style.BorderColor.Default = System.Drawing.Color.FromArgb(137, 145, 164);
            this.textBoxDateEndLabel.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBoxDateEndLabel.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.textBoxDateEndLabel.Style.Color = System.Drawing.Color.White;
            this.textBoxDateEndLabel.Style.Font.Bold = true;
            this.textBoxDateEndLabel.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(3D);
            this.textBoxDateEndLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxDateEndLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxDateEndLabel.Value = "Channel";
            // 
            // textBoxPickupLabel
            // 
            this.textBoxPickupLabel.Name = "textBoxPickupLabel";
            this.textBoxPickupLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.5D), Telerik.Reporting.Drawing.Unit.Inch(0.29166668653488159D));
            this.textBoxPickupLabel.Style.BackgroundColor = System.Drawing.Color.FromArgb(137, 145, 164);
            this.textBoxPickupLabel.Style.BorderColor.Default = System.Drawing.Color.FromArgb(137, 145, 164);
            this.textBoxPickupLabel.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBoxPickupLabel.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.textBoxPickupLabel.Style.Color = System.Drawing.Color.White;
            this.textBoxPickupLabel.Style.Font.Bold = true;
            this.textBoxPickupLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxPickupLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxPickupLabel.Value = "Room Nights";
            // 
            // textBox3
            // 
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0.29166668653488159D));
            this.textBox3.Style.BackgroundColor = System.Drawing.Color.FromArgb(137, 145, 164);
            this.textBox3.Style.BorderColor.Default = System.Drawing.Color.FromArgb(137, 145, 164);
            this.textBox3.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.textBox3.Style.Color = System.Drawing.Color.White;
            this.textBox3.Style.Font.Bold = true;
            this.textBox3.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox3.StyleName = "";
            this.textBox3.Value = "(%)";
            // 
            // textBox5
            // 
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0.29166668653488159D));
            this.textBox5.Style.BackgroundColor = System.Drawing.Color.FromArgb(137, 145, 164);
            this.textBox5.Style.BorderColor.Default = System.Drawing.Color.FromArgb(137, 145, 164);
            this.textBox5.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.textBox5.Style.Color = System.Drawing.Color.White;
            this.textBox5.Style.Font.Bold = true;
            this.textBox5.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox5.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox5.StyleName = "";
            this.textBox5.Value = "Avg Rate";
            // 
            // pageHeader
            // 
            this.pageHeader.Height = Telerik.Reporting.Drawing.Unit.Inch(0.389622688293457D);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox2});
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.PrintOnLastPage = true;
            // 
            // textBox2
            // 
            this.textBox2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.09375D));
            this.textBox2.Name = "txtTitle";
            this.textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(10.614386558532715D), Telerik.Reporting.Drawing.Unit.Inch(0.20000004768371582D));
            this.textBox2.Style.Font.Bold = true;
            this.textBox2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.textBox2.Value = "Pickup Chart Report";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.pictureBox1.MimeType = "image/png";
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.7999210357666016D), Telerik.Reporting.Drawing.Unit.Inch(1.6083332300186157D));
            this.pictureBox1.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            this.pictureBox1.Value = resources.GetObject("pictureBox1.Value");
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(7.93329381942749D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pictureBox1,
            this.picturePickupChart,
            this.textBoxDCInfoLabel,
            this.tableDCInfo,
            this.pictureDCPieChart});
            this.detail.Name = "detail";
            // 
            // picturePickupChart
            // 
            this.picturePickupChart.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.03125D), Telerik.Reporting.Drawing.Unit.Inch(1.7874606847763062D));
            this.picturePickupChart.Name = "picturePickupChart";
            this.picturePickupChart.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(10.25D), Telerik.Reporting.Drawing.Unit.Inch(2.1145832538604736D));
            this.picturePickupChart.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.Stretch;
            // 
            // textBoxDCInfoLabel
            // 
            this.textBoxDCInfoLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.0625D), Telerik.Reporting.Drawing.Unit.Inch(3.989583730697632D));
            this.textBoxDCInfoLabel.Name = "textBoxDCInfoLabel";
            this.textBoxDCInfoLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6.602083683013916D), Telerik.Reporting.Drawing.Unit.Inch(0.2000001221895218D));
            this.textBoxDCInfoLabel.Value = "Distribution Channel Info";
            // 
            // tableDCInfo
            // 
            this.tableDCInfo.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Inch(3D)));
            this.tableDCInfo.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Inch(1.5D)));
            this.tableDCInfo.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Inch(1D)));
            this.tableDCInfo.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Inch(1D)));
            this.tableDCInfo.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Inch(0.1770831048488617D)));
            this.tableDCInfo.Body.SetCellContent(0, 0, this.textBoxDateEndValue);
            this.tableDCInfo.Body.SetCellContent(0, 1, this.textBoxPickupValue);
            this.tableDCInfo.Body.SetCellContent(0, 2, this.textBox4);
            this.tableDCInfo.Body.SetCellContent(0, 3, this.textBox6);
            tableGroup1.ReportItem = this.textBoxDateEndLabel;
            tableGroup2.ReportItem = this.textBoxPickupLabel;
            tableGroup3.Name = "Group1";
            tableGroup3.ReportItem = this.textBox3;
            tableGroup4.Name = "Group2";
            tableGroup4.ReportItem = this.textBox5;
            this.tableDCInfo.ColumnGroups.Add(tableGroup1);
            this.tableDCInfo.ColumnGroups.Add(tableGroup2);
            this.tableDCInfo.ColumnGroups.Add(tableGroup3);
            this.tableDCInfo.ColumnGroups.Add(tableGroup4);
            this.tableDCInfo.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBoxDateEndValue,
            this.textBoxPickupValue,
            this.textBox4,
            this.textBox6,
            this.textBoxDateEndLabel,
            this.textBoxPickupLabel,
            this.textBox3,
            this.textBox5});
            this.tableDCInfo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.05D), Telerik.Reporting.Drawing.Unit.Inch(4.5D));
            this.tableDCInfo.Name = "tableDCInfo";
            tableGroup5.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            new Telerik.Reporting.Data.Grouping("")});
            tableGroup5.Name = "DetailGroup";
            this.tableDCInfo.RowGroups.Add(tableGroup5);
            this.tableDCInfo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6.5D), Telerik.Reporting.Drawing.Unit.Inch(0.4687497913837433D));
            // 
            // textBoxDateEndValue
            // 
            this.textBoxDateEndValue.Name = "textBoxDateEndValue";
            this.textBoxDateEndValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3D), Telerik.Reporting.Drawing.Unit.Inch(0.1770831048488617D));
            this.textBoxDateEndValue.Value = "=Fields.DistributionChannel";
            // 
            // textBoxPickupValue
            // 
            this.textBoxPickupValue.Name = "textBoxPickupValue";
            this.textBoxPickupValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.5D), Telerik.Reporting.Drawing.Unit.Inch(0.1770830899477005D));
            this.textBoxPickupValue.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxPickupValue.Value = "=Fields.RoomNights";
            // 
            // textBox4
            // 
            this.textBox4.Format = "{0:0.00%}";
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0.1770831048488617D));
            this.textBox4.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox4.StyleName = "";
            this.textBox4.Value = "=Fields.RoomNightsPercent";
            // 
            // textBox6
            // 
            this.textBox6.Format = "{0:C0}";
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0.1770830899477005D));
            this.textBox6.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox6.StyleName = "";
            this.textBox6.Value = "=Fields.AverageRate";
            // 
            // pictureDCPieChart
            // 
            this.pictureDCPieChart.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(5.7874603271484375D));
            this.pictureDCPieChart.MimeType = "image/png";
            this.pictureDCPieChart.Name = "pictureDCPieChart";
            this.pictureDCPieChart.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0833332538604736D), Telerik.Reporting.Drawing.Unit.Inch(2.1145832538604736D));
            this.pictureDCPieChart.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.Stretch;
            this.pictureDCPieChart.Value = resources.GetObject("pictureDCPieChart.Value");
            // 
            // PickupChartReport
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeader,
            this.detail});
            this.PageSettings.Landscape = true;
            this.PageSettings.Margins.Bottom = Telerik.Reporting.Drawing.Unit.Inch(1D);
            this.PageSettings.Margins.Left = Telerik.Reporting.Drawing.Unit.Inch(1D);
            this.PageSettings.Margins.Right = Telerik.Reporting.Drawing.Unit.Inch(1D);
            this.PageSettings.Margins.Top = Telerik.Reporting.Drawing.Unit.Inch(1D);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Letter;
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.Width = Telerik.Reporting.Drawing.Unit.Inch(10.62299633026123D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.PictureBox pictureBox1;
        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.PictureBox picturePickupChart;
        private Telerik.Reporting.TextBox textBoxDCInfoLabel;
        private Telerik.Reporting.Table tableDCInfo;
        private Telerik.Reporting.TextBox textBoxDateEndValue;
        private Telerik.Reporting.TextBox textBoxPickupValue;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox6;
        private Telerik.Reporting.TextBox textBoxDateEndLabel;
        private Telerik.Reporting.TextBox textBoxPickupLabel;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.PictureBox pictureDCPieChart;
    }
}
