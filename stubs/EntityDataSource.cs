// Stand-in for .NET's EntityDataSource (System.Web.Entity, which Mono lacks): a SqlDataSource whose
// WhereParameters are its SelectParameters.
namespace System.Web.UI.WebControls;

public class EntityDataSource : SqlDataSource
{
    public ParameterCollection WhereParameters => SelectParameters;
}
