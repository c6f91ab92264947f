using System.Web.UI;

/// <summary>
/// Master page of the application's pages
/// </summary>
public partial class SiteMaster : MasterPage
{
    #region Properties

    /// <summary>
    /// Header text shown above the page's content
    /// </summary>
    public string PanelHeader
    {
        set { lblPanelHeader.Text = value; }
    }

    #endregion
}
