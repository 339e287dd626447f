// Small replacement for the NetworkIt client library: a Client sends its user name, then one
// line per message, to a NetworkIt server over TCP (stubs/NetworkItServer reads them).
namespace NetworkItWPF
{
    using System.IO;
    using System.Net.Sockets;

    public class Client
    {
        private readonly StreamWriter writer;

        public Client(string user, string url, int port)
        {
            TcpClient tcp = new TcpClient(url, port);
            this.writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true };
            this.writer.WriteLine(user);
        }

        public void SendMessage(Message message)
        {
            this.writer.WriteLine(message.Name);
        }
    }

    public class Message
    {
        public Message(string name)
        {
            this.Name = name;
        }

        public string Name { get; }
    }
}
