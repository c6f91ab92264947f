using System;
using System.Collections.Generic;
using System.Data;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Revised acknowledgement numbers of Form 15G/15H corrections
    /// </summary>
    public class CorrectionFacadeF15G
    {
        #region Public Methods

        /// <summary>
        /// Revised numbers of a branch, quarter and form: all of them for revision id 0, else only
        /// that revision
        /// </summary>
        public List<CorrectionSummaryF15GH> GetAcknowlegmentDetail(int revID, int branchID, int quarter, int formID)
        {
            List<CorrectionSummaryF15GH> lstCorrection = new List<CorrectionSummaryF15GH>();
            DataTable dt = DataAccess.GetDataTable("SELECT AcknorevID, RevNum, RevFiledDate, ReviseNumber FROM AcknowledgementRevision " +
                "WHERE BranchID = @p0 AND QuarterID = @p1 AND FormID = @p2 AND (@p3 = 0 OR AcknorevID = @p3) ORDER BY AcknorevID",
                branchID, quarter, formID, revID);
            foreach (DataRow row in dt.Rows)
            {
                lstCorrection.Add(new CorrectionSummaryF15GH
                {
                    AcknorevID = Common.ConvertToInt(row["AcknorevID"]),
                    RevNum = Convert.ToString(row["RevNum"]),
                    RevFiledDate = (DateTime)row["RevFiledDate"],
                    ReviseNumber = Common.ConvertToInt(row["ReviseNumber"])
                });
            }
            return lstCorrection;
        }

        /// <summary>
        /// How many valid rows of the quarter hold an original number
        /// </summary>
        public int CheckAcknowlegmentDetail(int branchID, int quarter, int formID)
        {
            return Common.ConvertToInt(DataAccess.GetDataTable("SELECT COUNT(*) FROM Acknowledgement " +
                "WHERE BranchID = @p0 AND QuarterID = @p1 AND FormID = @p2 AND IsValid = 1 AND RRNO <> ''",
                branchID, quarter, formID).Rows[0][0]);
        }

        /// <summary>
        /// Adds a revision (revision id 0, gives 1) or updates one (gives 2); gives 0 when another
        /// revision already holds the number
        /// </summary>
        public int SaveAcknowlegmentDetail(int revID, int branchID, int quarter, int formID, string revNum, DateTime filedDate)
        {
            if (Common.ConvertToInt(DataAccess.GetDataTable("SELECT COUNT(*) FROM AcknowledgementRevision WHERE RevNum = @p0 AND AcknorevID <> @p1",
                revNum, revID).Rows[0][0]) > 0)
            {
                return 0;
            }
            if (revID == 0)
            {
                DataAccess.ExecuteNonQuery("INSERT INTO AcknowledgementRevision (BranchID, QuarterID, FormID, RevNum, RevFiledDate, ReviseNumber) " +
                    "VALUES (@p0, @p1, @p2, @p3, @p4, 0)", branchID, quarter, formID, revNum, filedDate);
                return 1;
            }
            DataAccess.ExecuteNonQuery("UPDATE AcknowledgementRevision SET RevNum = @p0, RevFiledDate = @p1 " +
                "WHERE AcknorevID = @p2 AND BranchID = @p3 AND QuarterID = @p4 AND FormID = @p5",
                revNum, filedDate, revID, branchID, quarter, formID);
            return 2;
        }

        #endregion
    }
}
