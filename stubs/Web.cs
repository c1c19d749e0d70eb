// Stand-ins: EntityDataSource (System.Web.Entity, which Mono lacks) and ASP.global_asax, made by ASP.NET from Global.asax.
namespace System.Web.UI.WebControls { public class EntityDataSource : SqlDataSource { } }
namespace ASP { public class global_asax : System.Web.HttpApplication { } }
