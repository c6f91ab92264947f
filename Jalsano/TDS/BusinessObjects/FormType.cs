namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Kinds of form a page works on
    /// </summary>
    public enum FormType
    {
        Form15GH
    }
}
