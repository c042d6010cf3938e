/*
 * Tests for the chart images that the pickup chart report shows, the rate and occupancy arithmetic
 * of the distribution channel summary, and the report viewer page turning its query string into a
 * server report request. The image test saves a file through the data service and then renders the
 * report so that its picture boxes hold image URLs. The viewer test must set HttpContext.Current
 * before the page processes the request, because the page reads the query from that context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Microsoft.Reporting.WebForms;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Reporting;
using Planet.Torvovel.TimeClock.Web.UI;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// The pickup chart report from a chart image the client saved, and the report viewer
    /// page.
    /// </summary>
    public class ReportingTests
    {
        /// <summary>
        /// Walks the report item tree depth-first and lists each child before its own descendants;
        /// the starting item itself is not included.
        /// </summary>
        static IEnumerable<ReportItemBase> Descendants(ReportItemBase item)
        {
            return item.Items.SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        [Fact]
        public void PickupChartReportShowsTheChartImagesTheClientSaved()
        {
            Hosting.RequestRoot();
            // The saved image needs an Images/Temp folder under the base directory;
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", "Temp"));
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
            // The "N" format gives 32 hex digits with no hyphens, so each run writes a file name
            // that no earlier run used.
            string name = "pk_" + Guid.NewGuid().ToString("N");
            new TimeClockDataService().SaveImageFile(png, name);
            // The file is expected in Images/Temp with a .bmp extension whatever bytes were
            // passed.
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", "Temp", name + ".bmp")));
            // A name holding a parent-directory segment must be rejected with ArgumentException
            // and not written outside Images/Temp.
            Assert.Throws<ArgumentException>(() => new TimeClockDataService().SaveImageFile(png, "../" + name));

            PickupChartReport report = new PickupChartReport();
            // The parameter holds only the bare name; the report adds the folder, the extension
            // and the host.
            report.ReportParameters["PickupChartImageName"].Value = name;
            // No file with this name was saved, yet the assert below still expects its URL, so the
            // picture value is built from the name alone.
            report.ReportParameters["DCPieChartImageName"].Value = "dc_" + name;
            // Rendering runs the report's processing, which fills in the picture values; the PDF
            // output itself is thrown away.
            new ReportProcessor().RenderReport("PDF", new InstanceReportSource { ReportDocument = report }, new Hashtable());

            // Picture boxes can sit inside sections, so the whole tree is searched and not just
            // the top-level items.
            PictureBox[] pictures = Descendants(report).OfType<PictureBox>().ToArray();
            Assert.Equal("http://127.0.0.1:8080/Images/Temp/" + name + ".bmp", pictures.Single(p => p.Name == "picturePickupChart").Value);
            Assert.Equal("http://127.0.0.1:8080/Images/Temp/dc_" + name + ".bmp", pictures.Single(p => p.Name == "pictureDCPieChart").Value);
        }

        [Fact]
        public void DistributionChannelSummaryWeighsRevenueByRoomsSold()
        {
            DateTime start = new DateTime(2027, 1, 1), end = new DateTime(2027, 1, 7);
            List<DCForecastGM> forecasts = new List<DCForecastGM>
            {
                new DCForecastGM { NbrRoom1 = 3, Rate1 = 120, GrandTotalRoom1 = 5, StartDate1 = start, EndDate1 = end },
                new DCForecastGM { NbrRoom1 = 2, Rate1 = 150, GrandTotalRoom1 = 99, StartDate1 = start, EndDate1 = end }
            };

            // Trace with 10 rooms over 1 to 7 January, which is 7 nights or 70 room-nights:
            // revenue 3×120 + 2×150 = 660, ARR 660 / 5 rooms = 132, RevPAR 660 / 70, occupancy 5 /
            // 70.
            DCSummaryReporting summary = new DCSummaryReporting(forecasts, 10);

            Assert.Equal(660m, summary.RoomRevenue1);
            Assert.Equal(132m, summary.ARR1);
            Assert.Equal(660m / 70, summary.RevPAR1);
            Assert.Equal(5m / 70, summary.Occupancy1);
            Assert.Equal("1/1 --> 7/1", summary.DateTitle1);
            // The second period has no data, so its ARR comes out as 0 and does not fail on a
            // division by zero.
            Assert.Equal(0m, summary.ARR2);
            // With an empty forecast list there is no date range, so the title stays null.
            Assert.Null(new DCSummaryReporting(new List<DCForecastGM>(), 10).DateTitle1);
        }

        /// <summary>The page with the viewer control that its markup declares.</summary>
        class ViewerPage : SimpleConfigurator.Web.ReportViewerPage
        {
            /// <summary>
            /// Assigns the viewer field that the markup would normally create, then runs the page's
            /// request handling on the current context and returns that viewer.
            /// </summary>
            public ReportViewer Open()
            {
                myReportViewer = new ReportViewer();
                ProcessRequest(HttpContext.Current);
                return myReportViewer;
            }
        }

        [Fact]
        public void ReportViewerPageAsksForTheNamedReportWithTheOtherQueryValues()
        {
            // ReportName chooses the report; SiteId and an empty DateStart are the other query
            // values that should become report parameters.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/SimpleConfigurator/Web/ReportViewerPage.aspx", "ReportName=RosterVariance&SiteId=3&DateStart="), new HttpResponse(TextWriter.Null));

            ServerReport report = new ViewerPage().Open().ServerReport;

            Assert.Equal("/TimeClock/RosterVariance", report.ReportPath);
            Assert.Equal(new Uri("http://127.0.0.1:8080/ReportServer"), report.ReportServerUrl);
            Assert.IsType<SimpleConfigurator.Web.MyCustomCredentials>(report.ReportServerCredentials);
            // ReportName is not passed on as a parameter, and the other values keep their query
            // order.
            Assert.Equal(new[] { "SiteId=3", "DateStart=" }, report.Parameters.Select(p => p.Name + "=" + p.Value));
            // The empty DateStart comes through as a null value, not as an empty string.
            Assert.Null(report.Parameters[1].Value);
        }
    }
}
