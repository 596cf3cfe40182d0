namespace dblib;

// A row of dbo.SYS_PROCDAT.
public class cSYS_PROCDAT
{
    /// <summary>
    /// Trimmed, and empty when no row matches or the column is NULL.
    /// </summary>
    public string PROC_TEXT { get; set; }
}
