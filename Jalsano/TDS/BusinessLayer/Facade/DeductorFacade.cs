using Jalsano.Framework;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Deductors of the branches
    /// </summary>
    public class DeductorFacade
    {
        #region Public Methods

        /// <summary>
        /// How many deductors the branch has
        /// </summary>
        /// <param name="branchID">Branch</param>
        /// <param name="isMultipleDdctr">Whether the licence allows several deductors; the count does not depend on it</param>
        public int GetDeductorCount(int branchID, bool isMultipleDdctr)
        {
            return Common.ConvertToInt(DataAccess.GetDataTable("SELECT COUNT(*) FROM Deductor WHERE BranchID = @p0", branchID).Rows[0][0]);
        }

        #endregion
    }
}
