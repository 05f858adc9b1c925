// Replacement for the public time servers ServerTime asks: an NTP server (UDP port 123) and a
// daytime server in the NIST format (TCP port 13), on a loopback address of its own that is free (127.13.0.x),
// answering with this machine's clock.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TimeServer
{
    public static class Server
    {
        public const int NtpPort = 123, DaytimePort = 13;
        static UdpClient Udp;
        static TcpListener Tcp;

        /// <summary>The address the servers answer on, once started.</summary>
        public static string Address { get; private set; }

        /// <summary>
        /// Starts both servers for the rest of the process, once, on the first loopback address whose
        /// ports are free, so that another program holding them elsewhere is no hindrance; false if
        /// none can be had.
        /// </summary>
        public static bool Start()
        {
            lock (typeof(Server))
            {
                if (Udp != null) return true;
                string error = null;
                for (int host = 1; host < 255 && Udp == null; host++)
                {
                    var ip = new IPAddress(new byte[] { 127, 13, 0, (byte)host });
                    try
                    {
                        Tcp = new TcpListener(ip, DaytimePort);
                        Tcp.Start();
                        Udp = new UdpClient(new IPEndPoint(ip, NtpPort));
                        Address = ip.ToString();
                    }
                    catch (SocketException e)
                    {
                        Tcp.Stop();
                        error = e.Message;
                        if (e.SocketErrorCode != SocketError.AddressAlreadyInUse) break;
                    }
                }
                if (Udp == null)
                {
                    Console.Error.WriteLine("time server: " + error);
                    return false;
                }
                Serve(ServeNtp);
                Serve(ServeDaytime);
                return true;
            }
        }

        static void Serve(ThreadStart loop) { new Thread(loop) { IsBackground = true }.Start(); }

        static void ServeNtp()
        {
            var remote = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                byte[] request = Udp.Receive(ref remote);
                if (request.Length < 48) continue;
                byte[] reply = new byte[48];
                reply[0] = 0x1C; // leap indicator 0, version 3, mode 4 (server)
                reply[1] = 1; // stratum 1: a reference clock
                Encoding.ASCII.GetBytes("LOCL", 0, 4, reply, 12);
                Array.Copy(request, 40, reply, 24, 8); // originate = the client's transmit time
                DateTime now = DateTime.UtcNow;
                foreach (int at in new[] { 16, 32, 40 }) Timestamp(now, reply, at);
                Udp.Send(reply, reply.Length, remote);
            }
        }

        /// <summary>Seconds since 1900 and their 32-bit binary fraction, big-endian.</summary>
        static void Timestamp(DateTime utc, byte[] buf, int at)
        {
            double secs = (utc - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            ulong value = ((ulong)Math.Floor(secs) << 32) | (uint)((secs - Math.Floor(secs)) * 4294967296.0);
            for (int i = 0; i < 8; i++) buf[at + i] = (byte)(value >> (56 - 8 * i));
        }

        /// <summary>One line per connection, e.g. "\n60000 23-02-25 04:18:09 00 0 0 0.0 UTC(NIST) *\n".</summary>
        static void ServeDaytime()
        {
            while (true)
            {
                using (TcpClient client = Tcp.AcceptTcpClient())
                {
                    DateTime now = DateTime.UtcNow;
                    int mjd = (now.Date - new DateTime(1858, 11, 17)).Days;
                    string line = string.Format(CultureInfo.InvariantCulture, "\n{0} {1:yy-MM-dd HH:mm:ss} 00 0 0 0.0 UTC(NIST) *\n", mjd, now);
                    byte[] bytes = Encoding.ASCII.GetBytes(line);
                    try { client.GetStream().Write(bytes, 0, bytes.Length); }
                    catch (Exception) { }
                }
            }
        }
    }
}
