<%@ Application Language="C#" %>
<script runat="server">
	// The database is made from App_Data/schema.sql and seed.sql, when it is missing, as the site starts.
	void Application_Start(object sender, EventArgs e)
	{
		Welririx.Core.Data.DataProvider.Current.BeginTransaction();
		Welririx.Core.Data.DataProvider.Current.Rollback();
	}
</script>
