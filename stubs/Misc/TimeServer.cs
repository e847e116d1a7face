// Stand-in for the internet time hosts: a local HTTP responder whose replies carry the current Date.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer
{
    static int port;

    // Starts the responder on 127.0.0.1 (once), makes it the default web proxy and returns its port.
    public static int Start()
    {
        if (port == 0)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
        }
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        return port;
    }

    static void Serve(TcpListener listener)
    {
        while (true)
        {
            try
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    stream.ReadTimeout = 5000;
                    string head = "";
                    byte[] buffer = new byte[4096];
                    int n;
                    // The request is read to its blank line, then ignored: every path gets one
                    // empty 200 reply carrying the UTC Date, unlike a real host.
                    while (!head.Contains("\r\n\r\n") && (n = stream.Read(buffer, 0, buffer.Length)) > 0)
                        head += Encoding.ASCII.GetString(buffer, 0, n);
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: " + DateTime.UtcNow.ToString("r")
                        + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    stream.Write(reply, 0, reply.Length);
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
        }
    }
}
