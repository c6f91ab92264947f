using System.Web;
using Jalsano.Framework;

namespace Jalsano
{
    /// <summary>
    /// The user's selections, kept in the ASP.NET session
    /// </summary>
    public class SessionHelper
    {
        #region Properties

        /// <summary>
        /// The current session's instance
        /// </summary>
        public static SessionHelper Current
        {
            get
            {
                SessionHelper session = HttpContext.Current.Session["SessionHelper"] as SessionHelper;
                if (session == null)
                {
                    session = new SessionHelper();
                    HttpContext.Current.Session["SessionHelper"] = session;
                }
                return session;
            }
        }

        /// <summary>
        /// Selected financial year as text, such as "2016"
        /// </summary>
        public string FinYear { get; set; }

        /// <summary>
        /// Selected financial year, the key of the licence's features
        /// </summary>
        public int FinancialYear
        {
            get { return Common.ConvertToInt(FinYear); }
        }

        /// <summary>
        /// Selected branch
        /// </summary>
        public int SelectedBranchID { get; set; }

        #endregion
    }
}
