using Telbevex;
using System;

namespace Telbevex.Base
{
	public class AELink
	{
		static public string GetURL(int proj_id, int ai_id)
		{
			return $"ae://{proj_id.ToString()}/{ai_id.ToString()}/{(int)AELink.Contexts.Unspecified}";
		}

		static public string GetURL(int proj_id, int id, int context)
		{
			return $"ae://{proj_id.ToString()}/{id.ToString()}/{context.ToString()}";
		}

		public int id { get; private set; }
		public int proj_id { get; private set; }

		public enum Contexts
		{
			Unspecified = 0,
			ActivityDetails = 1,
			ExternalObjectDetails = 2,
			Search = 3,
			RaiseAdhoc = 4,
			edit = Unspecified,
			xobj_view = ExternalObjectDetails,
			search = Search,
			adhoc = RaiseAdhoc,
		}

		public Contexts context { get; private set; } = Contexts.Unspecified;
		public string stringparam { get; private set; } = null;

		public AELink(string url)
		{
			string[] parts = url.Split('/');
			this.proj_id = int.Parse(parts[2]);
			this.id = int.Parse(parts[3]);

			// The context may be a number or a member name such as "search".
			if (parts.Length > 4)
				this.context = Enum.Parse<Contexts>(parts[4]);

			if (parts.Length > 5)
				this.stringparam = parts[5];

		}
	}
}
