// Stand-in for the ID server: it holds app records, as ParseJSON reads them, and answers a POST of token
// information with whether it equals the record of the same _id.$oid, or an error where there is none.
//   dotnet run --project stubs/IdServer -- RECORDS.json [URL]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class IdServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, JsonNode> records = new Dictionary<string, JsonNode>();

    // recordsJson: one record or a list of them; url: the prefix to listen on, ending in "/".
    public IdServer(string recordsJson, string url)
    {
        JsonNode parsed = JsonNode.Parse(recordsJson);
        foreach (JsonNode record in parsed is JsonArray list ? [.. list] : new[] { parsed })
            records[(string)record["_id"]["$oid"]] = record;
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(Serve);
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception) when (!listener.IsListening)
            {
                return;
            }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            byte[] answer = Encoding.UTF8.GetBytes(Answer(body));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(answer);
            context.Response.Close();
        }
    }

    string Answer(string body)
    {
        JsonNode posted = JsonNode.Parse(body);
        string id = (posted["_id"]?["$oid"] as JsonValue)?.GetValue<string>();
        if (id == null || !records.TryGetValue(id, out JsonNode record))
            return "{\"error\": \"no record with this id\"}";
        return "{\"result\": " + (JsonNode.DeepEquals(record, posted) ? "true" : "false") + "}";
    }

    public void Dispose()
    {
        listener.Close();
    }

    public static void Main(string[] args)
    {
        string url = args.Length > 1 ? args[1] : "http://localhost:5080/";
        using (new IdServer(File.ReadAllText(args[0]), url))
        {
            Console.WriteLine("ID server stand-in listening on " + url + " with the records of " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
