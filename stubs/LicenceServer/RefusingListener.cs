// Stand-in for the licence/teacher server that TcpClient_S and TcpClientForXWAndroid_S connect to.
// It listens on 127.0.0.1 only and always refuses: each client gets a greeting, then, locked with the
// transport password the client unlocks with, the answer "module closed" (0dfs-10002). It holds no
// licence key and never sends an answer that opens the lab. It reads and logs whatever a client
// sends. Stopping it resets every open connection.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LicenceServer
{
    public sealed class RefusingListener : IDisposable
    {
        /// <summary>The first message a client reads on connecting (plain text).</summary>
        public const string Greeting = "LicenceServer";
        /// <summary>The refusal: the licence token, then the code for "module closed".</summary>
        public const string Refusal = "0dfs-10002";
        /// <summary>The transport password TcpClient_S unlocks each message with.</summary>
        const string TransportPassword = "YOUR_PASSWORD";

        readonly TcpListener listener;
        readonly List<Socket> clients = new List<Socket>();
        readonly Thread acceptThread;
        volatile bool stopping;

        public event Action<string> logged;

        /// <summary>Listens on 127.0.0.1 at the port; 0 takes any free port (see Port).</summary>
        public RefusingListener(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "LicenceServer" };
            acceptThread.Start();
        }

        public int Port { get; }
        public int Connections { get; private set; }

        void Log(string text) { logged?.Invoke(text); }

        void AcceptLoop()
        {
            while (!stopping)
            {
                Socket client;
                try { client = listener.AcceptSocket(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                lock (clients) { clients.Add(client); Connections++; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(Socket client)
        {
            try
            {
                client.NoDelay = true;
                Log("connected " + client.RemoteEndPoint);
                client.Send(Encoding.UTF8.GetBytes(Greeting));
                // The client reads the greeting and the answer with one receive each: a pause keeps
                // the two apart on the wire.
                Thread.Sleep(200);
                byte[] answer = Encoding.UTF8.GetBytes(Refusal);
                byte[] pw = Encoding.UTF8.GetBytes(TransportPassword);
                Lock(answer, pw);
                client.Send(answer);
                Log("refused " + client.RemoteEndPoint);
                var buffer = new byte[1024];
                int n;
                while ((n = client.Receive(buffer)) > 0)
                    Log("received " + BitConverter.ToString(buffer, 0, n));
                Log("closed by client");
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (clients) clients.Remove(client);
                client.Close();
            }
        }

        /// <summary>Locks a message as the client's unlock expects: XOR with the password over and
        /// over, then each whole group of three bytes rotated one place to the left.</summary>
        public static void Lock(byte[] data, byte[] pw)
        {
            for (int i = 0; i < data.Length; i++) data[i] ^= pw[i % pw.Length];
            for (int i = 0; i + 2 < data.Length; i += 3)
            {
                byte first = data[i];
                data[i] = data[i + 1];
                data[i + 1] = data[i + 2];
                data[i + 2] = first;
            }
        }

        /// <summary>Stops listening and resets every open connection.</summary>
        public void Dispose()
        {
            stopping = true;
            listener.Stop();
            lock (clients)
            {
                foreach (Socket c in clients)
                {
                    try { c.LingerState = new LingerOption(true, 0); c.Close(); } catch (SocketException) { }
                }
                clients.Clear();
            }
        }
    }
}
