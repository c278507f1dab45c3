/*
 * Posts reports through SendHoursService to the TrackerApiServer that StandIn starts on a free
 * port, then checks the JSON that arrives and what the two actions were given. Send waits for all
 * sends before reading the server's queue, so each test sees the full set of reports.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Newtonsoft.Json.Linq;
using TracingApp.Enums;
using Xunit;

namespace TracingApp.Tests
{
    public class SendWorkingTimeTests
    {
        /// <summary>
        /// What the success action (the amount) and the failure action (the message) were given.
        /// </summary>
        private readonly ConcurrentQueue<object> _outcomes = new ConcurrentQueue<object>();

        /// <summary>
        /// Every report shares the amount, file name, info4 and external id; only the helper type
        /// and info2 vary, so two reports with the same pair send the same values.
        /// </summary>
        private JObject[] Send(StandIn standIn, object settings, params (HelperType Type, string Info2)[] reports)
        {
            var service = standIn.Service(settings);
            foreach (var report in reports)
            {
                service.SendWorkingTimeAsync(report.Type, new DateTime(2026, 12, 1), 1.5m, "plan.docx", report.Info2,
                    null, "v2", "ext-1", amount => _outcomes.Enqueue(amount), _outcomes.Enqueue, out var errorMessage);
                Assert.Null(errorMessage);
            }
            service.WaitForAllTasks();
            return standIn.Server.Reports.Select(JObject.Parse).ToArray();
        }

        private static object Anna(StandIn standIn) => new { standIn.ApiUrl, Login = "anna", Password = "anna-pass" };

        [Fact]
        public void WordReport_ArrivesWithItsFileName()
        {
            using var standIn = new StandIn();
            var report = Assert.Single(Send(standIn, Anna(standIn), (HelperType.Word, null)));

            Assert.Equal((int)HelperType.Word, (int)report["HelperType"]);
            Assert.Equal(1.5m, (decimal)report["Amount"]);
            Assert.Equal("ext-1", (string)report["ExternalId"]);
            Assert.Equal("v2", (string)report["HelperInfo4"]);
            Assert.Equal(new object[] { 1.5 }, _outcomes);
            Assert.Equal("DESKTOP:1.0.0.0", (string)report["ExternalClientInfo"]);
            var info = Assert.Single(report["HelperInformation"]);
            Assert.Equal("plan.docx", (string)info["Info"]);
            Assert.Equal((int)HelperInfoType.FileName, (int)info["InfoType"]);
        }

        [Fact]
        public void PdfReportWithInfo2_ArrivesWithFileNameAndFilePath()
        {
            using var standIn = new StandIn();
            var report = Assert.Single(Send(standIn, new { standIn.ApiUrl, WindowsUser = @"OFFICE\bram" },
                (HelperType.Pdf, "/docs/plan.pdf")));

            Assert.Equal(new[] { (int)HelperInfoType.FileName, (int)HelperInfoType.FilePath },
                report["HelperInformation"].Select(x => (int)x["InfoType"]));
            Assert.Equal("/docs/plan.pdf", (string)report["HelperInformation"][1]["Info"]);
        }

        [Fact]
        public void RefusedReport_GoesToTheFailureAction()
        {
            using var standIn = new StandIn();
            // A wrong password gets a 401 from the TrackerApiServer, so no report is stored and
            // the failure action gets SendToApiTask's fixed refusal text.
            Assert.Empty(Send(standIn, new { standIn.ApiUrl, Login = "anna", Password = "wrong" }, (HelperType.Word, null)));
            Assert.Equal(new object[] { "Working time refused by the server." }, _outcomes);
        }

        [Fact]
        public void SameReportTwice_ArrivesOnce()
        {
            using var standIn = new StandIn();
            // The first two Excel reports carry the same values, so the test expects two posts:
            // one without info2 and one with "other". Sorting removes any dependence on arrival
            // order.
            var reports = Send(standIn, Anna(standIn), (HelperType.Excel, null), (HelperType.Excel, null),
                (HelperType.Excel, "other"));

            Assert.Equal(new string[] { null, "other" }, reports.Select(x => (string)x["HelperInfo2"]).OrderBy(x => x));
        }

        [Fact]
        public void ReportOlderThanTheLast60_IsSentAgain()
        {
            using var standIn = new StandIn();
            // i % 61 gives info2 values 0 to 60 and then 0 again, so the 62nd report repeats the
            // first after 61 different ones, and the test expects all 62 to arrive.
            var reports = Enumerable.Range(0, 62).Select(i => (HelperType.Word, (i % 61).ToString())).ToArray();

            Assert.Equal(62, Send(standIn, Anna(standIn), reports).Length);
        }

        [Fact]
        public void NoStoredSettings_NothingArrives()
        {
            using var standIn = new StandIn();
            // Null settings write no settings file, so GetCurrentUserSettings returns null and the
            // test expects nothing to reach the server.
            Assert.Empty(Send(standIn, null, (HelperType.Word, null)));
        }
    }
}
