/*
 * Lays out a landscape report with a pickup chart picture, a distribution-channel table and a pie
 * chart picture, and adds a second channel table built in code. The constructor runs the designer
 * layout first, then replaces its page setup, declares two image-name parameters, hooks
 * NeedDataSource and builds the extra table. When the report needs data, the handler turns each
 * parameter value into an image path under ImageFolderUrl. Both tables read the
 * DistributionChannel, RoomNights, RoomNightsPercent and AverageRate fields of each data row.
 */
using System.Drawing;
using Planet.Torvovel.TimeClock.Common;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Brush = System.Drawing.Brush;

namespace Planet.Torvovel.TimeClock.Reporting
{
    /// <summary>
    /// Summary description for PickupChartReport.
    /// </summary>
    public partial class PickupChartReport : Telerik.Reporting.Report
    {
        #region Private Variables

        /// <summary>
        /// The folder of the running program where TimeClockDataService.SaveImageFile stores the
        /// chart images; the RootUrl setting names the program.
        /// </summary>
        private static readonly string ImageFolderUrl = System.Configuration.ConfigurationManager.AppSettings["RootUrl"] + "Images/Temp/";

        /// <summary>
        /// Holds each table built in code, keyed by its Name; Dictionary.Add throws on a duplicate
        /// key, so building a second table with the same name would fail.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Telerik.Reporting.Table> _tableList
            = new System.Collections.Generic.Dictionary<string, Telerik.Reporting.Table>();

        #endregion Private Variables

        /// <summary>
        /// Order matters: InitializeComponent must run first, because the page settings and the
        /// table added below change objects it creates.
        /// </summary>
        public PickupChartReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();

            // These settings replace the designer's Letter paper and 1-inch margins; set before
            // InitializeComponent, they would be overwritten.
            PageSettings.Landscape = true;

            PageSettings.Margins.Left = Unit.Pixel(20);
            PageSettings.Margins.Right = Unit.Pixel(20);
            PageSettings.Margins.Top = Unit.Pixel(50);
            PageSettings.Margins.Bottom = Unit.Pixel(50);
            // The 20 by 10 inch size only takes effect as a custom size, which is why PaperKind is
            // switched to Custom here.
            PageSettings.PaperSize = new SizeU(Unit.Inch(20), Unit.Inch(10));
            PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Custom;

            // Both parameters start with a null value, so the caller is expected to supply an
            // image name, without folder or extension, before the report renders.
            ReportParameters.Add("PickupChartImageName", ReportParameterType.String, null);
            ReportParameters.Add("DCPieChartImageName", ReportParameterType.String, null);

            // The handler runs when the report asks for data, which is after the caller has had a
            // chance to set the parameter values.
            this.NeedDataSource += new System.EventHandler(PickupChartReport_NeedDataSource);
            
            BuildDCInfoGridManually();
        }

        /// <summary>
        /// Goes through every report parameter and, by name, points each picture box at its image
        /// file; parameters with other names are ignored.
        /// </summary>
        private void PickupChartReport_NeedDataSource(object sender, System.EventArgs e)
        {
            // 
            // Set Pickup Chart Image Name
            // 
            foreach(ReportParameter repParameter in ReportParameters)
            {
                if (repParameter.Name == "PickupChartImageName")
                {
                    // For example, with RootUrl "X/" and a parameter value "abc", the picture
                    // reads "X/Images/Temp/abc.bmp"; RootUrl needs its own trailing slash because
                    // none is inserted. A missing RootUrl setting concatenates as empty, leaving
                    // "Images/Temp/abc.bmp".
                    this.picturePickupChart.Value = ImageFolderUrl + repParameter.Value.ToString() + ".bmp";
                }
                if (repParameter.Name == "DCPieChartImageName")
                {
                    // This replaces the pie chart image that the designer loaded from the
                    // resources.
                    this.pictureDCPieChart.Value = ImageFolderUrl + repParameter.Value.ToString() + ".bmp";
                }
            }
            BindDistributionChannelGrid();
        }

        private void BindDistributionChannelGrid()
        {
        }

        /// <summary>
        /// Rebuilds in code the same four-column, one-header-row layout as the designer's
        /// tableDCInfo and places it to the right of it at the same height of 4.5 inches.
        /// </summary>
        private void BuildDCInfoGridManually()
        {
            Telerik.Reporting.Table tableDCManually = new Telerik.Reporting.Table();
            tableDCManually.Name = "tableDCManually";
            // The table joins the detail section before it is configured; everything set
            // afterwards still applies, since the same object is referenced.
            this.detail.Items.Add(tableDCManually);
            tableDCManually.Location = new PointU(Unit.Inch(8.55), Unit.Inch(4.5));
            tableDCManually.Size = new SizeU(Unit.Inch(4), Unit.Inch(.5));

            // The column widths add up to 6.5 inches, matching tableDCInfo, although the Size set
            // above is 4 inches wide.
            tableDCManually.Body.Columns.Add(new TableBodyColumn(Unit.Inch(3)));
            tableDCManually.Body.Columns.Add(new TableBodyColumn(Unit.Inch(1.5)));
            tableDCManually.Body.Columns.Add(new TableBodyColumn(Unit.Inch(1)));
            tableDCManually.Body.Columns.Add(new TableBodyColumn(Unit.Inch(1)));

            // One body row serves as the template repeated for each data record under the row
            // group added at the end.
            tableDCManually.Body.Rows.Add(new TableBodyRow(Unit.Inch(.17708308994770050)));


            Telerik.Reporting.TextBox txtDateEndValue = new Telerik.Reporting.TextBox();
            txtDateEndValue.Name = "txtDateEndValue";
            txtDateEndValue.Size = new SizeU(Unit.Inch(3), Unit.Inch(.17708310484886170));
            txtDateEndValue.Value = "=Fields.DistributionChannel";
            
            Telerik.Reporting.TextBox txtPickupValue = new Telerik.Reporting.TextBox();
            txtPickupValue.Name = "txtPickupValue";
            txtPickupValue.Size = new SizeU(Unit.Inch(1.6), Unit.Inch(.17708308994770050));
            txtPickupValue.Value = "=Fields.RoomNights";

            Telerik.Reporting.TextBox txtPercentValue = new Telerik.Reporting.TextBox();
            txtPercentValue.Name = "txtPercentValue";
            txtPercentValue.Size = new SizeU(Unit.Inch(1), Unit.Inch(.17708308994770050));
            txtPercentValue.Value = "=Fields.RoomNightsPercent";
            // The percent format multiplies by 100, so 0.125 shows as "12.50%".
            txtPercentValue.Format = "{0:0.00%}";

            Telerik.Reporting.TextBox txtAvgRateValue = new Telerik.Reporting.TextBox();
            txtAvgRateValue.Name = "txtAvgRateValue";
            txtAvgRateValue.Size = new SizeU(Unit.Inch(1), Unit.Inch(.17708308994770050));
            txtAvgRateValue.Value = "=Fields.AverageRate";
            // Currency with no decimals in the current culture, so 89.6 shows as "$90" under
            // en-US.
            txtAvgRateValue.Format = "{0:C0}";

            // Cell positions are (row, column); the column index must line up with the header
            // group added at the same position below.
            tableDCManually.Body.SetCellContent(0, 0, txtDateEndValue);
            tableDCManually.Body.SetCellContent(0, 1, txtPickupValue);
            tableDCManually.Body.SetCellContent(0, 2, txtPercentValue);
            tableDCManually.Body.SetCellContent(0, 3, txtAvgRateValue);

            // The four header boxes share the grey background and white bold text of the
            // designer's header cells; only the first two draw a solid border style.
            Telerik.Reporting.TextBox txtDateEndLabel = new Telerik.Reporting.TextBox();
            txtDateEndLabel.Name = "txtDateEndLabel";
            txtDateEndLabel.Size = new SizeU(Unit.Inch(2.9416475296020510), Unit.Inch(.29166671633720400));
            txtDateEndLabel.Style.BackgroundColor = System.Drawing.Color.FromArgb(137, 145, 164);
            txtDateEndLabel.Style.BorderColor.Default = System.Drawing.Color.FromArgb(137, 145, 164);
            txtDateEndLabel.Style.BorderStyle.Default = BorderType.Solid;
            txtDateEndLabel.Style.BorderWidth.Default = Unit.Pixel(1D);
            txtDateEndLabel.Style.Color = Color.White;
            txtDateEndLabel.Style.Font.Bold = true;
            txtDateEndLabel.Style.Padding.Left = new Unit(3, UnitType.Point);
            txtDateEndLabel.Style.TextAlign = HorizontalAlign.Center;
            txtDateEndLabel.Style.VerticalAlign = VerticalAlign.Middle;
            txtDateEndLabel.Value = "Channel";

            Telerik.Reporting.TextBox txtPickupLabel = new Telerik.Reporting.TextBox();
            txtPickupLabel.Name = "txtPickupLabel";
            txtPickupLabel.Size = new SizeU(Unit.Inch(1.63956439495086670), Unit.Inch(.29166668653488160));
            txtPickupLabel.Style.BackgroundColor = System.Drawing.Color.FromArgb(137, 145, 164);
            txtPickupLabel.Style.BorderColor.Default = System.Drawing.Color.FromArgb(137, 145, 164);
            txtPickupLabel.Style.BorderStyle.Default = BorderType.Solid;
            txtPickupLabel.Style.BorderWidth.Default = Unit.Pixel(1D);
            txtPickupLabel.Style.Color = Color.White;
            txtPickupLabel.Style.Font.Bold = true;
            txtPickupLabel.Style.TextAlign = HorizontalAlign.Center;
            txtPickupLabel.Style.VerticalAlign = VerticalAlign.Middle;
            txtPickupLabel.Value = "Room Nights";


            Telerik.Reporting.TextBox txtPercentLabel = new Telerik.Reporting.TextBox();
            txtPercentLabel.Name = "txtPercentLabel";
            txtPercentLabel.Size = new SizeU(Unit.Inch(1.0520830154418945), Unit.Inch(.29166671633720400));
            txtPercentLabel.Style.BackgroundColor = System.Drawing.Color.FromArgb(137, 145, 164);
            txtPercentLabel.Style.BorderColor.Default = System.Drawing.Color.FromArgb(137, 145, 164);
            txtPercentLabel.Style.BorderWidth.Default = Unit.Pixel(1D);
            txtPercentLabel.Style.Color = Color.White;
            txtPercentLabel.Style.Font.Bold = true;
            txtPercentLabel.Style.TextAlign = HorizontalAlign.Center;
            txtPercentLabel.Style.VerticalAlign = VerticalAlign.Middle;
            txtPercentLabel.StyleName = "";
            txtPercentLabel.Value = "(%)";

            Telerik.Reporting.TextBox txtAvgRateLabel = new Telerik.Reporting.TextBox();
            txtAvgRateLabel.Name = "txtAvgRateLabel";
            txtAvgRateLabel.Size = new SizeU(Unit.Inch(1), Unit.Inch(.29166668653488160));
            txtAvgRateLabel.Style.BackgroundColor = System.Drawing.Color.FromArgb(137, 145, 164);
            txtAvgRateLabel.Style.BorderColor.Default = System.Drawing.Color.FromArgb(137, 145, 164);
            txtAvgRateLabel.Style.BorderWidth.Default = Unit.Pixel(1D);
            txtAvgRateLabel.Style.Color = Color.White;
            txtAvgRateLabel.Style.Font.Bold = true;
            txtAvgRateLabel.Style.TextAlign = HorizontalAlign.Center;
            txtAvgRateLabel.Style.VerticalAlign = VerticalAlign.Middle;
            txtAvgRateLabel.StyleName = "";
            txtAvgRateLabel.Value = "Avg Rate";
            

            // Each column group carries one header box, and the groups are added in the same order
            // as the body columns, so header n sits above column n.
            Telerik.Reporting.TableGroup tableLabelGroup1 = new TableGroup();
            tableLabelGroup1.ReportItem = txtDateEndLabel;
            Telerik.Reporting.TableGroup tableLabelGroup2 = new TableGroup();
            tableLabelGroup2.ReportItem = txtPickupLabel;
            Telerik.Reporting.TableGroup tableLabelGroup3 = new TableGroup();
            tableLabelGroup3.ReportItem = txtPercentLabel;
            Telerik.Reporting.TableGroup tableLabelGroup4 = new TableGroup();
            tableLabelGroup4.ReportItem = txtAvgRateLabel;

            tableDCManually.ColumnGroups.Add(tableLabelGroup1);
            tableDCManually.ColumnGroups.Add(tableLabelGroup2);
            tableDCManually.ColumnGroups.Add(tableLabelGroup3);
            tableDCManually.ColumnGroups.Add(tableLabelGroup4);
            
            // As in the designer's tableDCInfo, every cell and header box is also listed in the
            // table's own Items alongside being assigned to a cell or group.
            tableDCManually.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                                                                                   txtDateEndValue,
                                                                                   txtPickupValue,
                                                                                   txtPercentValue,
                                                                                   txtAvgRateValue,
                                                                                   txtDateEndLabel,
                                                                                   txtPickupLabel,
                                                                                   txtPercentLabel,
                                                                                   txtAvgRateLabel});

            // Mirrors the designer table's DetailGroup row group, under a different name.
            Telerik.Reporting.TableGroup tableRowGroup = new TableGroup();
            tableRowGroup.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] { new Telerik.Reporting.Data.Grouping("") });
            tableRowGroup.Name = "groupRow";
            tableDCManually.RowGroups.Add(tableRowGroup);


            // Registered under "tableDCManually", the Name given at the start of this method.
            _tableList.Add(tableDCManually.Name, tableDCManually);
        }

    }
}
