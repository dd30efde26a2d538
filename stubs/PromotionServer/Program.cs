// Stand-in for the promotion server the game asks for another game to promote. It listens on 127.0.0.1
// at the port it is given (0: any free port, printed at start) and is reached as the game's HTTP proxy
// (HTTP_PROXY=http://127.0.0.1:PORT), so the game's own address for it stays as it is.
// GET /promotion.php?bundleId=…&platform=… answers the promotion in promotion.json beside this program;
// GET /<file>.png serves that picture from beside it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 0);
listener.Start();
Console.WriteLine("Listening on http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    _ = Task.Run(() => Answer(client));
}

static void Answer(TcpClient client)
{
    using (client)
    using (NetworkStream stream = client.GetStream())
    {
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
        while (!string.IsNullOrEmpty(reader.ReadLine()))
        {
        }
        // Through a proxy the target is the whole address; only its path and query count here.
        Uri target = request.Length == 3 ? new Uri(new Uri("http://promotion.example"), request[1]) : null;
        string name = target == null ? string.Empty : Path.GetFileName(target.AbsolutePath);
        string file = Path.Combine(AppContext.BaseDirectory, name == "promotion.php" ? "promotion.json" : name);
        bool asked = name == "promotion.php" && target.Query.Contains("bundleId=") && target.Query.Contains("platform=");
        bool found = request[0] == "GET" && (asked || name.EndsWith(".png")) && File.Exists(file);
        byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
        string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: "
            + (name.EndsWith(".png") ? "image/png" : "application/json") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
        Console.WriteLine(request[0] + " " + (target == null ? string.Empty : target.PathAndQuery) + " " + (found ? 200 : 404));
        stream.Write(Encoding.ASCII.GetBytes(head));
        stream.Write(body);
    }
}
