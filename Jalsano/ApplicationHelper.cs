namespace Jalsano
{
    /// <summary>
    /// What the whole web application shares
    /// </summary>
    public class ApplicationHelper
    {
        #region Properties

        private static readonly ApplicationHelper current = new ApplicationHelper();
        private readonly WebLicense license = new WebLicense();

        /// <summary>
        /// The application's one instance
        /// </summary>
        public static ApplicationHelper Current
        {
            get { return current; }
        }

        /// <summary>
        /// The application's licence
        /// </summary>
        public WebLicense License
        {
            get { return license; }
        }

        #endregion
    }
}
