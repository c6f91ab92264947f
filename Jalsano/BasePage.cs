using System.Web;
using System.Web.UI;

/// <summary>
/// Base class of the application's pages
/// </summary>
public class BasePage : Page
{
    #region Public Methods

    /// <summary>
    /// Shows the message in a script alert once the page being processed is rendered
    /// </summary>
    /// <param name="message">Message text; "\\n" in it gives a line break in the alert</param>
    public static void ShowAlertMessage(string message)
    {
        Page page = HttpContext.Current.Handler as Page;
        if (page != null)
        {
            page.ClientScript.RegisterStartupScript(typeof(BasePage), "alert", "alert('" + message.Replace("'", "\\'") + "');", true);
        }
    }

    #endregion
}
