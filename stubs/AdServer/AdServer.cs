// Stand-in for the ad server: listens on 127.0.0.1 on the given port, prints the fields of each
// request and answers every POST with the priority list given on its command line, for example
//   dotnet run --project stubs/AdServer -- 8085 admob=1 qualatra=2 adx=7
// answers "admob=1&qualatra=2&adx=7" (provider codes: 1 AdMob, 2 Qualatra, 3 Inmobi, 4 Smaato,
// 5 iAd, 6 Microsoft, 7 ADX).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class AdServer
{
    public static HttpListener Start(int port, string priorityList, Action<string> log)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                log($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath}: " + string.Join(", ", body.Split('&').Select(Uri.UnescapeDataString)));
                byte[] answer = Encoding.UTF8.GetBytes(priorityList);
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        });
        return listener;
    }

    static void Main(string[] args)
    {
        if (args.Length == 0 || !int.TryParse(args[0], out int port))
        {
            Console.WriteLine("Usage: AdServer PORT name=code [name=code ...]");
            return;
        }
        Start(port, string.Join("&", args.Skip(1)), Console.WriteLine);
        Console.WriteLine($"Ad server stand-in on http://127.0.0.1:{port}/");
        Thread.Sleep(Timeout.Infinite);
    }
}
