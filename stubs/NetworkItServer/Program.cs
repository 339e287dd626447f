// Small replacement for the NetworkIt message server. It listens on 127.0.0.1, port 8000. On each
// connection the first line is the user name and each later line a message name; the server prints
// "user: name" and sends the name as a line to every other open connection of the same user.
namespace NetworkItServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading.Tasks;

    public static class Program
    {
        private static readonly List<(string User, StreamWriter Writer)> connections = new();

        public static async Task Main()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 8000);
            listener.Start();
            while (true)
            {
                _ = Serve(await listener.AcceptTcpClientAsync());
            }
        }

        private static async Task Serve(TcpClient tcp)
        {
            using (tcp)
            {
                StreamReader reader = new StreamReader(tcp.GetStream());
                (string User, StreamWriter Writer) self = (null, new StreamWriter(tcp.GetStream()) { AutoFlush = true });
                try
                {
                    self.User = await reader.ReadLineAsync();
                    lock (connections)
                    {
                        connections.Add(self);
                    }
                    string name;
                    while ((name = await reader.ReadLineAsync()) != null)
                    {
                        Console.WriteLine(self.User + ": " + name);
                        lock (connections)
                        {
                            foreach ((string User, StreamWriter Writer) other in connections)
                            {
                                if (other.User == self.User && other.Writer != self.Writer)
                                {
                                    Send(other.Writer, name);
                                }
                            }
                        }
                    }
                }
                catch (IOException)
                {
                }
                finally
                {
                    lock (connections)
                    {
                        connections.Remove(self);
                    }
                }
            }
        }

        private static void Send(StreamWriter writer, string name)
        {
            try
            {
                writer.WriteLine(name);
            }
            catch (IOException)
            {
                // That connection is closing; its own Serve drops it.
            }
        }
    }
}
