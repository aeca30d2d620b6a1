// Stand-in for the game's config/ping server: a small HTTP server on 127.0.0.1 that answers /api/cfg.php with the
// CfgRequest shape (errno 0, data.server_ts now) and /api/ping.php with errno 0. The game names a fixed server;
// point it here with HTTP_PROXY=http://127.0.0.1:PORT (requests then arrive in proxy form, with the full URL).
// Usage: GameServer [PORT]   (default 18080)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

static class Program
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("GameServer listening on http://127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine();
            if (string.IsNullOrEmpty(requestLine)) return;
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }

            string target = requestLine.Split(' ')[1];
            string path = target.StartsWith("http") ? new Uri(target).AbsolutePath : target.Split('?')[0];
            int status = 200;
            string body;
            if (path == "/api/cfg.php")
                body = "{\"errno\":0,\"errmsg\":\"\",\"data\":{\"server_ts\":" + DateTimeOffset.UtcNow.ToUnixTimeSeconds()
                    + ",\"server_dt\":" + DateTime.UtcNow.ToString("yyyyMMdd") + ",\"ext\":{}}}";
            else if (path == "/api/ping.php")
                body = "{\"errno\":0,\"errmsg\":\"\"}";
            else
            {
                status = 404;
                body = "{\"errno\":404,\"errmsg\":\"not found\"}";
            }
            Console.WriteLine(requestLine + " -> " + status);
            byte[] content = Encoding.UTF8.GetBytes(body);
            string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: application/json\r\nContent-Length: "
                + content.Length + "\r\nConnection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(content, 0, content.Length);
        }
    }
}
