/*
 * Stand-in for the game's two servers, which can't be had here: one small HTTP server on loopback
 * that the game reaches through the http_proxy setting, so the game's host names stay as they are.
 * www.passwordhost.example is an access-code (licence) server: this stand-in always refuses it with
 * 403, whatever is asked. www.results-server.example/data.php stores each posted form as one line
 * in the results file and answers 200.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class ServersStandIn
{
    const string RESULTS_URL = "http://www.results-server.example/data.php";

    /// <summary>Starts serving on the port (0 takes a free one) and gives the port.</summary>
    public static int Start(int port, string resultsFile)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Thread thread = new Thread(() =>
        {
            while (true)
                Answer(listener.AcceptTcpClient(), resultsFile);
        });
        thread.IsBackground = true;
        thread.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static void Answer(TcpClient client, string resultsFile)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = reader.ReadLine().Split(' ');
            int length = 0;
            for (string header = reader.ReadLine(); header != ""; header = reader.ReadLine())
                if (header.ToLowerInvariant().StartsWith("content-length:"))
                    length = int.Parse(header.Substring(15));
            char[] body = new char[length];
            reader.ReadBlock(body, 0, length);

            string status = "403 Forbidden";
            if (request[0] == "POST" && request[1] == RESULTS_URL)
            {
                File.AppendAllText(resultsFile, new string(body) + "\n");
                status = "200 OK";
            }
            byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
            stream.Write(response, 0, response.Length);
        }
    }
}
