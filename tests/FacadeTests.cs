/*
 * Calls the acknowledgement facades directly inside the site's application domain through
 * Host.Run, so DataAccess uses the site's connection string and the database that Reset has just
 * rebuilt. The constructor runs before each test and leaves only branches 1 (B001) and 2 (B002) in
 * place.
 */
using System;
using System.Data;
using Jalsano.TDS.BusinessLayer.Facade;
using Xunit;

namespace Jalsano.Tests
{
    /// <summary>
    /// The data layer's rules that the page rests on, run inside the site
    /// </summary>
    [Collection("Site")]
    public class FacadeTests
    {
        private readonly Site site;

        public FacadeTests(Site site)
        {
            this.site = site;
            site.Host.Reset(true);
            site.Host.Sql("INSERT INTO Branch VALUES (1, 'B001'), (2, 'B002')");
        }

        [Fact]
        public void SaveAcknowlegmentDetailAddsUpdatesAndRefusesUsedNumbers()
        {
            // Revision id 0 inserts and returns 1. With a fresh table, R1 and R2 are expected to
            // get AcknorevID 1 and 2, which the updates below use.
            Assert.Equal(1, site.Host.Run(() => new CorrectionFacadeF15G().SaveAcknowlegmentDetail(0, 1, 1, 1, "R1", new DateTime(2016, 8, 1))));
            Assert.Equal(1, site.Host.Run(() => new CorrectionFacadeF15G().SaveAcknowlegmentDetail(0, 1, 1, 1, "R2", new DateTime(2016, 8, 1))));
            Assert.Equal(2, site.Host.Run(() => new CorrectionFacadeF15G().SaveAcknowlegmentDetail(1, 1, 1, 1, "R1B", new DateTime(2016, 8, 2))));
            // Revision 2 may keep R2, because the number check leaves out the revision's own id.
            Assert.Equal(2, site.Host.Run(() => new CorrectionFacadeF15G().SaveAcknowlegmentDetail(2, 1, 1, 1, "R2", new DateTime(2016, 8, 3))));
            // The number check spans all branches, quarters and forms, so R2 is refused for branch
            // 2, quarter 3, form 2.
            Assert.Equal(0, site.Host.Run(() => new CorrectionFacadeF15G().SaveAcknowlegmentDetail(0, 2, 3, 2, "R2", new DateTime(2016, 8, 1))));
            // Renaming revision 1 to R2 is refused too, so it stays R1B.
            Assert.Equal(0, site.Host.Run(() => new CorrectionFacadeF15G().SaveAcknowlegmentDetail(1, 1, 1, 1, "R2", new DateTime(2016, 8, 1))));
            // ReviseNumber stays 0 because inserts write 0 and updates change only the number and
            // the date.
            Assert.Equal("R1B 2016-08-02 0,R2 2016-08-03 0", site.Host.Sql("SELECT group_concat(RevNum || ' ' || date(RevFiledDate) || ' ' || ReviseNumber) " +
                "FROM (SELECT * FROM AcknowledgementRevision ORDER BY AcknorevID)"));
        }

        [Fact]
        public void GetCountofAckno15GHCountsOtherBranchesAndFormsOnly()
        {
            site.Host.Sql("INSERT INTO Acknowledgement (BranchID, FormID, QuarterID, RRNO, EReturnGeneratedDate) VALUES " +
                "(1, 1, 1, 'A1', @p0), (2, 1, 3, 'A2', @p0), (1, 2, 4, 'A3', @p0)", new DateTime(2016, 7, 1));
            // A2 is stored for branch 2, so asking from branch 1, form 1 finds it: count 1, code
            // B002, form 1, quarter 3.
            DataTable otherBranch = (DataTable)site.Host.Run(() => new Form15GFacade().GetCountofAckno15GH("A2", 1, 1));
            Assert.Equal("1 B002 1 3", string.Join(" ", otherBranch.Rows[0].ItemArray));
            // A3 is in the same branch but in form 2, so it counts too.
            DataTable otherForm = (DataTable)site.Host.Run(() => new Form15GFacade().GetCountofAckno15GH("A3", 1, 1));
            Assert.Equal("1 B001 2 4", string.Join(" ", otherForm.Rows[0].ItemArray));
            // A1 exists only in the asking branch and form, so no row comes back.
            Assert.Equal(0, site.Host.Run(() => new Form15GFacade().GetCountofAckno15GH("A1", 1, 1).Rows.Count));
        }
    }
}
