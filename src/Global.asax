<%@ Application Language="C#" %>
<%@ Import Namespace="System.Configuration" %>
<%@ Import Namespace="Jalsano" %>

<script runat="server">
    // The larger program's login puts the theme, year and branch into the session; here they
    // come from web.config.
    void Session_Start(object sender, EventArgs e)
    {
        Session["SelectTheme"] = ConfigurationManager.AppSettings["SelectTheme"];
        SessionHelper.Current.FinYear = ConfigurationManager.AppSettings["FinYear"];
        SessionHelper.Current.SelectedBranchID = Jalsano.Framework.Common.ConvertToInt(ConfigurationManager.AppSettings["SelectedBranchID"]);
    }
</script>
