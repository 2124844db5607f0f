namespace Telbevex.Base
{ 
	public static class DADLink
	{
		/// <summary>
		/// Plain concatenation with no separator check, so a prefix ending in "/" gives a double
		/// slash. Example: "x", 12, 3 gives "x/12/3".
		/// </summary>
		public static string GetDADLink(string DataSourceUrlPrefix, int xo_id, int xo_e)
		{
			string out_result = DataSourceUrlPrefix + "/" + xo_id.ToString() + "/" + xo_e.ToString();
			return out_result;
		}

		static public string GetDADLink(string serverName, string databaseName, Base.Objects.DbConnInfo.Category cat, int xo_id, int xo_e)
		{
			string out_and_result = null;
			
			if (xo_id > 0)
			{
				out_and_result = null;
				if (cat == Base.Objects.DbConnInfo.Category.DAD_v13)
				{
					out_and_result = "dadv13://";
				}
				else if (cat == Base.Objects.DbConnInfo.Category.DAD_v14)
				{
					out_and_result = "dadv14://";
				}

				if (out_and_result != null)
				{
					out_and_result = out_and_result + serverName;
					out_and_result = out_and_result + "/" + databaseName;
					out_and_result = out_and_result + "/" + xo_id.ToString();
					out_and_result = out_and_result + "/" + xo_e.ToString();
				}
			}
			return out_and_result;
		}
	}
}
