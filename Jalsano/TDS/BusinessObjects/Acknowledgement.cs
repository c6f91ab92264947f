using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Original acknowledgement of one quarter's generated e-return
    /// </summary>
    public class Acknowledgement
    {
        #region Properties

        public int AckID { get; set; }
        public int BranchID { get; set; }

        /// <summary>
        /// 1 for Form 15G, 2 for Form 15H
        /// </summary>
        public int FormID { get; set; }
        public int QuarterID { get; set; }

        /// <summary>
        /// Original RRR (token) number; empty when none is stored
        /// </summary>
        public string RRNO { get; set; }

        /// <summary>
        /// Filed date; Common.DefaultDate when not filed
        /// </summary>
        public DateTime RRDate { get; set; }
        public DateTime EReturnGeneratedDate { get; set; }
        public bool IsValid { get; set; }
        public bool IsUploaded { get; set; }

        #endregion
    }
}
