using System;

namespace Jalsano.Framework
{
    /// <summary>
    /// Conversions shared by the application
    /// </summary>
    public static class Common
    {
        #region Properties

        /// <summary>
        /// The date that stands for "not filed"
        /// </summary>
        public static readonly DateTime DefaultDate = new DateTime(1900, 1, 1);

        #endregion

        #region Public Methods

        /// <summary>
        /// Converts a value to a number; null, DBNull or text that is no number gives 0
        /// </summary>
        public static int ConvertToInt(object value)
        {
            int result;
            int.TryParse(Convert.ToString(value), out result);
            return result;
        }

        /// <summary>
        /// Parses a date under the current culture; empty or unparsable text gives DefaultDate
        /// </summary>
        public static DateTime ConvertToDateTime(string value)
        {
            DateTime result;
            return DateTime.TryParse(value, out result) ? result : DefaultDate;
        }

        #endregion
    }
}
