using System.Net.Http;
using System.Text;

namespace IDCheckerInternalDordevel
{
	public class Request
	{
		// The ID server's address. No address of the real server is known: by default it is this machine.
		public static string IdServerUrl = "http://localhost:5080/";

		static readonly HttpClient client = new HttpClient ();

		//posts the json to the ID server and gives the text of its reply, empty when none came
		public static string Post_ID_JSON(string json)
		{
			StringContent content = new StringContent (json, Encoding.UTF8, "application/json");
			try
			{
				return client.PostAsync (IdServerUrl, content).Result.Content.ReadAsStringAsync ().Result;
			}
			catch (System.AggregateException)
			{
				return string.Empty;
			}
		}
	}
}
