using System;
using System.Collections.Generic;
using System.Data;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Original acknowledgement numbers of Form 15G (form 1) and Form 15H (form 2)
    /// </summary>
    public class Form15GFacade
    {
        #region Public Methods

        /// <summary>
        /// All acknowledgement rows of a branch and form
        /// </summary>
        public List<Acknowledgement> GetAcknowlegmentDetailF15GH(int branchID, int formID)
        {
            List<Acknowledgement> lstAcknowledgement = new List<Acknowledgement>();
            DataTable dt = DataAccess.GetDataTable("SELECT AckID, BranchID, FormID, QuarterID, RRNO, RRDate, EReturnGeneratedDate, IsValid, IsUploaded " +
                "FROM Acknowledgement WHERE BranchID = @p0 AND FormID = @p1 ORDER BY QuarterID, AckID", branchID, formID);
            foreach (DataRow row in dt.Rows)
            {
                lstAcknowledgement.Add(new Acknowledgement
                {
                    AckID = Common.ConvertToInt(row["AckID"]),
                    BranchID = Common.ConvertToInt(row["BranchID"]),
                    FormID = Common.ConvertToInt(row["FormID"]),
                    QuarterID = Common.ConvertToInt(row["QuarterID"]),
                    RRNO = Convert.ToString(row["RRNO"]),
                    RRDate = row["RRDate"] == DBNull.Value ? Common.DefaultDate : (DateTime)row["RRDate"],
                    EReturnGeneratedDate = (DateTime)row["EReturnGeneratedDate"],
                    IsValid = Common.ConvertToInt(row["IsValid"]) == 1,
                    IsUploaded = Common.ConvertToInt(row["IsUploaded"]) == 1
                });
            }
            return lstAcknowledgement;
        }

        /// <summary>
        /// Stores the number and filed date on the row, where the row has the acknowledgement's
        /// branch, form and quarter
        /// </summary>
        public void SaveForm15GHAcknowledgement(Acknowledgement ack)
        {
            DataAccess.ExecuteNonQuery("UPDATE Acknowledgement SET RRNO = @p0, RRDate = @p1 " +
                "WHERE AckID = @p2 AND BranchID = @p3 AND FormID = @p4 AND QuarterID = @p5",
                ack.RRNO, ack.RRDate, ack.AckID, ack.BranchID, ack.FormID, ack.QuarterID);
        }

        /// <summary>
        /// How many stored original numbers equal the number in another branch or form, with the
        /// branch code, form and quarter of the first of them; no row when there is none
        /// </summary>
        public DataTable GetCountofAckno15GH(string ackNo, int branchID, int formID)
        {
            return DataAccess.GetDataTable("SELECT COUNT(*) OVER () AS COUNTORGNUM, b.BranchCode AS BRANCHCODE, a.FormID AS FORMID, a.QuarterID AS QUARTER " +
                "FROM Acknowledgement a JOIN Branch b ON b.BranchID = a.BranchID " +
                "WHERE a.RRNO = @p0 AND NOT (a.BranchID = @p1 AND a.FormID = @p2) ORDER BY a.AckID LIMIT 1", ackNo, branchID, formID);
        }

        #endregion
    }
}
