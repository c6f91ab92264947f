using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Revised acknowledgement number of a Form 15G/15H correction
    /// </summary>
    public class CorrectionSummaryF15GH
    {
        #region Properties

        public int AcknorevID { get; set; }
        public string RevNum { get; set; }
        public DateTime RevFiledDate { get; set; }

        /// <summary>
        /// 0 until the revised number is used; only then may it be edited
        /// </summary>
        public int ReviseNumber { get; set; }

        #endregion
    }
}
