/*
 * Drives the Form 15G/15H acknowledgement page through Browser against the shared Site, checking
 * both the rendered inputs and the rows left in the site's SQLite database. xUnit makes a new
 * instance for each test, so the constructor rebuilds the database, grants every 2016 feature and
 * seeds the same rows before every test. A new Browser starts without a cookie, so each test also
 * begins in a new session. Tests open the page first, then post clicks built from the last reply,
 * and read results through Browser.Input and Host.Sql.
 */
using System;
using Xunit;

namespace Jalsano.Tests
{
    /// <summary>
    /// What the page does, used as a user uses it, on branch 1 (code B001) of 2016
    /// </summary>
    [Collection("Site")]
    public class AcknowledgementPageTests
    {
        private readonly Site site;
        private readonly Browser browser;

        public AcknowledgementPageTests(Site site)
        {
            this.site = site;
            browser = new Browser(site.Host);
            // Reset(true) deletes the database, reruns the schema and sets every feature of year
            // 2016 to true, so the seed below lands in empty tables. The dates bind to @p0 (filed,
            // 15 July 2016), @p1 (generated) and @p2 (revision filed, 1 August 2016); later tests
            // expect R1, inserted first, to have the lower AcknorevID.
            site.Host.Reset(true);
            // Form 15G: quarter 1 filed, with a used revision R1 and an open one R2; quarter 2 not
            // yet filed; quarter 3 uploaded; quarter 4 only an invalid row. Form 15H: quarter 2.
            // Branch 2 holds OTHER in its Form 15G quarter 3.
            site.Host.Sql("INSERT INTO Branch VALUES (1, 'B001'), (2, 'B002'); INSERT INTO Deductor VALUES (1, 1, 'Deductor');" +
                "INSERT INTO Acknowledgement (BranchID, FormID, QuarterID, RRNO, RRDate, EReturnGeneratedDate, IsValid, IsUploaded) VALUES " +
                "(1, 1, 1, 'G1', @p0, @p1, 1, 0), (1, 1, 2, '', NULL, @p1, 1, 0), (1, 1, 3, 'G3', @p0, @p1, 1, 1), (1, 1, 4, 'OLD4', NULL, @p1, 0, 0), " +
                "(1, 2, 2, 'H2', @p0, @p1, 1, 0), (2, 1, 3, 'OTHER', @p0, @p1, 1, 0);" +
                "INSERT INTO AcknowledgementRevision (BranchID, FormID, QuarterID, RevNum, RevFiledDate, ReviseNumber) VALUES " +
                "(1, 1, 1, 'R1', @p2, 1), (1, 1, 1, 'R2', @p2, 0)",
                new DateTime(2016, 7, 15), new DateTime(2016, 7, 1), new DateTime(2016, 8, 1));
        }

        [Fact]
        public void OpenSendsHomeWithoutLicence()
        {
            // Reset(false) rebuilds the database and sets every 2016 feature to false, so the page
            // is expected to redirect to the home page instead of showing a form.
            site.Host.Reset(false);
            Reply reply = browser.Open();
            Assert.Equal(302, reply.Status);
            Assert.Equal("/Shared/Home.aspx", reply.Location);
        }

        [Fact]
        public void OpenSendsToDeductorPageWhenBranchHasNone()
        {
            // With no Deductor rows, GetDeductorCount gives 0 for branch 1, and the page is
            // expected to redirect to the deductor page.
            site.Host.Sql("DELETE FROM Deductor");
            Reply reply = browser.Open();
            Assert.Equal(302, reply.Status);
            Assert.Equal("/Deductor/Deductor.aspx", reply.Location);
        }

        [Fact]
        public void OpenShowsForm15GQuarters()
        {
            Reply reply = browser.Open();
            Assert.Equal(200, reply.Status);
            Assert.Contains("Form15GH -> Acknowledgment Form 15G/15H", reply.Body);
            Assert.Contains("/App_Themes/Standard/Standard.css", reply.Body);
            // Dates render as dd/MM/yyyy, so the seeded 15 July 2016 shows as 15/07/2016. Quarter
            // 1's correction button is enabled and quarter 2's is not, matching
            // CheckAcknowlegmentDetail's counts of 1 and 0 for them, since quarter 2's RRNO is ''.
            Assert.Contains("value=\"G1\"", browser.Input("txtQ1AckNo"));
            Assert.Contains("value=\"15/07/2016\"", browser.Input("txtQ1AckFiledDate"));
            Assert.DoesNotContain("disabled", browser.Input("btnCorrQ1"));
            Assert.DoesNotContain("disabled", browser.Input("txtQ2AckNo"));
            // Quarter 2's NULL RRDate is read as Common.DefaultDate, yet its date box is expected
            // to carry no value attribute at all.
            Assert.DoesNotContain("value=", browser.Input("txtQ2AckFiledDate"));
            Assert.Contains("disabled", browser.Input("btnCorrQ2"));
            // Quarter 4 has only an IsValid 0 row: its box is disabled and OLD4 appears nowhere in
            // the page.
            Assert.Contains("disabled", browser.Input("txtQ4AckNo"));
            Assert.DoesNotContain("OLD4", reply.Body);
        }

        [Fact]
        public void SwitchToForm15HLoadsItsRows()
        {
            browser.Open();
            // The radio is not a submit button, so Click posts the group FormType with value
            // rdbF15H and names the radio in __EVENTTARGET. Form 15H has a row only for quarter 2,
            // so quarter 1 comes back empty and disabled.
            browser.Click("rdbF15H", "FormType", "rdbF15H");
            Assert.Contains("value=\"H2\"", browser.Input("txtQ2AckNo"));
            Assert.DoesNotContain("value=", browser.Input("txtQ1AckNo"));
            Assert.Contains("disabled", browser.Input("txtQ1AckNo"));
        }

        [Fact]
        public void SaveStoresNumbersAndDates()
        {
            browser.Open();
            // Dates are typed day first and stored as dates: 16/07/2016 reads back through
            // SQLite's date() as 2016-07-16.
            browser.Click("btnSave", "txtQ1AckNo", "G1A", "txtQ1AckFiledDate", "16/07/2016", "txtQ2AckNo", "G2", "txtQ2AckFiledDate", "20/10/2016");
            Assert.Contains("value=\"G1A\"", browser.Input("txtQ1AckNo"));
            Assert.Contains("value=\"G2\"", browser.Input("txtQ2AckNo"));
            Assert.Contains("value=\"20/10/2016\"", browser.Input("txtQ2AckFiledDate"));
            // Quarter 2 now holds a number, so its correction button is expected to be enabled.
            Assert.DoesNotContain("disabled", browser.Input("btnCorrQ2"));
            // Only valid rows, ordered by quarter, are joined: quarter 3 keeps its seeded G3 and
            // date, and quarter 4's invalid row is left out.
            Assert.Equal("G1A 2016-07-16,G2 2016-10-20,G3 2016-07-15", site.Host.Sql("SELECT group_concat(RRNO || ' ' || date(RRDate)) " +
                "FROM (SELECT RRNO, RRDate FROM Acknowledgement WHERE BranchID = 1 AND FormID = 1 AND IsValid = 1 ORDER BY QuarterID)"));
        }

        [Fact]
        public void SaveRefusesDuplicatesUsedAndClearedUploadedNumbers()
        {
            // Each attempt reopens the page, so it posts from the seeded values rather than from
            // the refused post.
            browser.Open();
            // G1 in quarter 2 repeats quarter 1's number on the same form.
            Assert.Contains("alert('Duplicate of RRR NO. Cannot Save')", browser.Click("btnSave", "txtQ2AckNo", "G1").Body);
            browser.Open();
            // Quarter 1 is cleared and quarters 2 and 3 both get X, so the repeat is between two
            // typed values.
            Assert.Contains("alert('Duplicate of RRR NO. Cannot Save')", browser.Click("btnSave", "txtQ1AckNo", "", "txtQ2AckNo", "X", "txtQ3AckNo", "X").Body);
            browser.Open();
            // OTHER is stored for branch 2, form 1, quarter 3, and the message carries the branch
            // code, form and quarter that GetCountofAckno15GH returns. Backslash and n appear as
            // two characters in the script, giving a line break in the alert.
            Assert.Contains("OTHER already present in \\nBranchCode - B002 ,FORM TYPE -1 & Quarter -3", browser.Click("btnSave", "txtQ2AckNo", "OTHER").Body);
            browser.Open();
            // Quarter 3 is uploaded; clearing its number is refused even though quarter 2's G2 is
            // new.
            Assert.Contains("alert('Original RRR No.(PRN) cannot be empty.')", browser.Click("btnSave", "txtQ2AckNo", "G2", "txtQ3AckNo", "").Body);
            // None of the four posts changed the stored rows; quarter 2 still holds ''.
            Assert.Equal("G1,,G3", site.Host.Sql("SELECT group_concat(RRNO) FROM (SELECT RRNO FROM Acknowledgement WHERE BranchID = 1 AND FormID = 1 AND IsValid = 1 ORDER BY QuarterID)"));
        }

        [Fact]
        public void CorrectionListsQuarterRevisions()
        {
            browser.Open();
            Reply reply = browser.Click("btnCorrQ1");
            Assert.Contains("Quarter 1", reply.Body);
            Assert.DoesNotContain("disabled", browser.Input("txtCorrAck"));
            Assert.Contains("R1", reply.Body);
            Assert.Contains("R2", reply.Body);
            // Rows are expected to be numbered ctl01 for R1 and ctl02 for R2, and only R2, whose
            // ReviseNumber is 0, offers an Edit button.
            Assert.DoesNotContain("$ctl01$btnEdit", reply.Body);
            Assert.Contains("$ctl02$btnEdit", reply.Body);
            // Input gives "" when no such input is rendered, so the quarter boxes are expected to
            // be hidden while the correction view shows.
            Assert.Equal("", browser.Input("txtQ1AckNo"));
        }

        [Fact]
        public void CorrectionSaveAddsNewAndRefusesUsedNumber()
        {
            browser.Open();
            browser.Click("btnCorrQ1");
            // The date is day first, so 05/09/2016 is stored as 5 September 2016.
            Reply reply = browser.Click("btnCorrSave", "txtCorrAck", "R3", "txtCorrAckDate", "05/09/2016");
            Assert.Contains("alert('Revise RRR NO. Saved Successfully')", reply.Body);
            Assert.Contains("R3", reply.Body);
            // After a save, the number box is disabled, so the next Click leaves it out of the
            // post. That second save is expected to give a normal page, and the final count shows
            // it added no row.
            Assert.Contains("disabled", browser.Input("txtCorrAck"));
            Assert.Equal(200, browser.Click("btnCorrSave").Status);
            Assert.Equal(new DateTime(2016, 9, 5), site.Host.Sql("SELECT RevFiledDate FROM AcknowledgementRevision WHERE RevNum = 'R3' AND QuarterID = 1"));
            browser.Click("txtCorrClose");
            browser.Click("btnCorrQ1");
            // R1 already belongs to another revision, so SaveAcknowlegmentDetail returns 0 and the
            // page alerts instead of inserting.
            Assert.Contains("alert('Revise RRR NO. already used in Revise Acknowlegment Detail')", browser.Click("btnCorrSave", "txtCorrAck", "R1", "txtCorrAckDate", "05/09/2016").Body);
            Assert.Equal(3L, site.Host.Sql("SELECT COUNT(*) FROM AcknowledgementRevision"));
        }

        [Fact]
        public void EditLoadsRevisionAndSaveUpdatesIt()
        {
            browser.Open();
            browser.Click("btnCorrQ1");
            // The row named ctl02 is the seeded R2, filed 1 August 2016.
            browser.Click("ctl02$btnEdit");
            Assert.Contains("value=\"R2\"", browser.Input("txtCorrAck"));
            Assert.Contains("value=\"01/08/2016\"", browser.Input("txtCorrAckDate"));
            // Only the number changes; the date box keeps its loaded value, and the save updates
            // R2's row rather than adding one.
            Assert.Contains("alert('Revise RRR NO. Updated Successfully')", browser.Click("btnCorrSave", "txtCorrAck", "R2B").Body);
            Assert.Equal("R1,R2B", site.Host.Sql("SELECT group_concat(RevNum) FROM (SELECT RevNum FROM AcknowledgementRevision ORDER BY AcknorevID)"));
        }

        [Fact]
        public void CloseClearsCorrectionAndNextSaveIsNew()
        {
            browser.Open();
            browser.Click("btnCorrQ1");
            browser.Click("ctl02$btnEdit");
            // Close is expected to bring back the quarter boxes and drop the correction box.
            browser.Click("txtCorrClose");
            Assert.Contains("value=\"G1\"", browser.Input("txtQ1AckNo"));
            Assert.Equal("", browser.Input("txtCorrAck"));
            browser.Click("btnCorrQ1");
            // The revision loaded by Edit is not kept after Close, so the box is empty and the
            // save below inserts R4 while R2 stays unchanged.
            Assert.DoesNotContain("value=", browser.Input("txtCorrAck"));
            Assert.Contains("alert('Revise RRR NO. Saved Successfully')", browser.Click("btnCorrSave", "txtCorrAck", "R4", "txtCorrAckDate", "05/09/2016").Body);
            Assert.Equal("R1,R2,R4", site.Host.Sql("SELECT group_concat(RevNum) FROM (SELECT RevNum FROM AcknowledgementRevision ORDER BY AcknorevID)"));
        }
    }
}
