/*
 * Fetches the current UTC time on a new background thread and hands it to a callback, using either
 * an NTP request over UDP or a daytime text line over TCP, as UseTcp selects. Each fetch retries
 * up to a limit and sleeps after every failed attempt. On total failure the callback receives
 * DateTime.MinValue, which IsValid rejects. A fetch still running when Shutdown is called returns
 * without calling back.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Net;
using System.Net.Sockets;

namespace Crystal
{
public static class ServerTime
{
	public const string ServerAddr = "pool.ntp.org";
	public static string ServerAddrTcp = "time.nist.gov";
	
	// ms before timing out
	public const int	Timeout = 5000;
	
	// No. of times to attempt to fetch the time.
	public const int	AttemptLimit = 3;
	
	// Wait period in ms before retrying on failure.
	public const int	AttemptSleep = 60000;
	
	/// <summary>
	/// NTP timestamps count seconds from the start of 1900 UTC, so the received value is added to
	/// this base.
	/// </summary>
	public static DateTime NtpBase
	{
		get
		{
			return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		}
	}

	public static bool	IsShuttingDown
	{
		get; private set;
	}
	
	/// <summary>
	/// Read on each call to Get; the TCP path uses ServerAddrTcp and ignores the serverAddr
	/// argument.
	/// </summary>
	public static bool UseTcp = false;
	
	public static void Get(Action<DateTime> callback,
		string serverAddr = ServerAddr,
		int	timeout = Timeout,
		int attemptLimit = AttemptLimit,
		int attemptSleep = AttemptSleep
	)
	{
		// The callback runs on the new worker thread, not on the caller's thread.
		if (UseTcp)
		{
			Thread thread = new Thread (() => { GetTcp(callback, timeout, attemptLimit, attemptSleep); });
			thread.Start ();	
		}
		else
		{
			Thread thread = new Thread (() => { GetNtp(callback, serverAddr, timeout, attemptLimit, attemptSleep); });
			thread.Start ();	
		}
	}
	
	// NIST Service Description:
	// https://tf.nist.gov/tf-cgi/servers.cgi#
	private static void GetTcp(Action<DateTime> callback,
		int timeout,
		int attemptLimit,
		int attemptSleep
	)
	{
		DateTime serverTime = new DateTime();
		
		LogWrap log = new LogWrap(LogCat.Crystal);
		
		Stopwatch sw = new Stopwatch();
		sw.Start();
		
		int attempt = 0;

		while (!IsValid(serverTime) && attempt < attemptLimit && !IsShuttingDown)
		{
			attempt++;

			log.AppendFormat("Server time fetch attempt {0}. ", attempt);

			try
			{
				using (var client = new TcpClient())
				{
					client.SendTimeout = timeout;
					client.ReceiveTimeout = timeout;
					client.Connect(ServerAddrTcp, 13);
			
					using (var stream = client.GetStream())
					{
						using (var reader = new System.IO.StreamReader(stream))
						{
							// 53929 20-02-19 04:18:09 00 0 0 119.3 UTC(NIST) *
							// ^      YYMMDD HMS
							// | MJD
							string serverResponse = reader.ReadToEnd();
	
							// Trim JulianDate
							// Starting at position 7, extract 17 characters to get server date & time
							// YY-MM-DD HH-mm-ss
							string stringDtFromServer = serverResponse.Substring(7, 17);
							
							// A response shorter than 24 characters, or in a different format,
							// throws, and the catch below logs that as a failed attempt.
							serverTime = DateTime.ParseExact(stringDtFromServer, "yy-MM-dd HH:mm:ss",
								CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
						
							log.AppendFormat("Server time in UTC from {0} is {1}. ", ServerAddrTcp, 
								serverTime.ToString("u"));
							
							log.AppendFormat("Trimmed server response text: '{0}'\n", serverResponse.Trim());
						}
					}
				}
			}
			catch (Exception e)
			{
				LogWrap.LogErrorFormat("Could not retrieve server time on attempt {0}.\n{1}", attempt, e);
			}

			// The sleep also follows a failed final attempt, and a Shutdown call during the sleep
			// takes effect only when the sleep ends.
			if (!IsValid(serverTime) && !IsShuttingDown)
			{
				log.AppendFormat("Time fetch failed, sleeping for {0}ms...\n", attemptSleep);
				Thread.Sleep(attemptSleep);
			}
		}
		
		if (IsShuttingDown)
		{
			sw.Stop();
			return;
		}
		
		if (!IsValid(serverTime))
		{
			log.AppendFormat("Failed to get server time from {0}, returning default time of {1}\n", 
				ServerAddrTcp, serverTime.ToString());
		}
		
		sw.Stop();
		log.AppendFormat("Get server time took {0}ms", sw.ElapsedMilliseconds);
		
		log.Output();

		callback(serverTime);
	}
	
	private static void GetNtp(Action<DateTime> callback,
		string serverAddr,
		int timeout,
		int attemptLimit,
		int attemptSleep
	)
	{
		DateTime serverTime = new DateTime();
		
		LogWrap log = new LogWrap(LogCat.Crystal);

		Stopwatch sw = new Stopwatch();
		sw.Start();

		int attempt = 0;
		
		// https://stackoverflow.com/questions/1193955/how-to-query-an-ntp-server-using-c
		while (!IsValid(serverTime) && attempt < attemptLimit && !IsShuttingDown)
		{
			attempt++;

			log.AppendFormat("Server time fetch attempt {0}. ", attempt);
			
			try
			{
				byte[] ntpData = new byte[48]; // RFC 2030
				ntpData[0] = 0x1B;

				IPAddress[] addresses = Dns.GetHostAddresses(serverAddr);
				// Only the first resolved address is used, on the NTP port 123.
				IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);

				using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
				{
					socket.Connect(ipEndPoint);
					socket.ReceiveTimeout = timeout;
					socket.Send(ntpData);
					// Receive overwrites the request buffer with the 48-byte reply and throws if
					// nothing arrives within ReceiveTimeout.
					socket.Receive(ntpData);
					
					log.AppendLineFormat("Server response from {0} is {1}", serverAddr, Util.BytesToString(ntpData));
				}

				// Bytes 40 to 47 hold the reply's transmit timestamp: whole seconds, then a 32-bit
				// binary fraction, both big-endian.
				ulong intPart = BitConverter.ToUInt32(ntpData, 40);
				ulong fractPart = BitConverter.ToUInt32(ntpData, 44);

				intPart = SwapEndianness(intPart);
				fractPart = SwapEndianness(fractPart);
				
				// The fraction is scaled by 1000 / 2^32, so a fraction of 0x80000000 adds 500 ms
				// to the whole seconds times 1000.
				ulong milliseconds = (intPart * 1000) + (fractPart * 1000) / 0x100000000L;
				
				log.AppendLineFormat("Secs {0:n0}. Fraction {1:n0}. Ms from DateTime.MinValue is {2:n0}.", 
					intPart, fractPart, milliseconds);
				
				// A zero timestamp leaves the time invalid, so the attempt counts as failed and is
				// retried.
				if (milliseconds > 0)
				{
					serverTime = NtpBase.AddMilliseconds((long)milliseconds);
				}
			}
			catch (Exception e)
			{
				LogWrap.LogErrorFormat("Could not retrieve server time on attempt {0}.\n{1}", attempt, e);
			}

			if (!IsValid(serverTime) && !IsShuttingDown)
			{
				log.AppendFormat("Time fetch failed, sleeping for {0}ms...\n", attemptSleep);
				Thread.Sleep(attemptSleep);
			}
		}

		if (IsShuttingDown)
		{
			sw.Stop();
			return;
		}
		
		if (!IsValid(serverTime))
		{
			log.AppendFormat("Failed to get server time from {0}, returning default time of {1}\n", 
				serverAddr, serverTime.ToString());
		}
		
		sw.Stop();
		log.AppendFormat("Get server time took {0}ms", sw.ElapsedMilliseconds);
		
		log.Output();

		callback(serverTime);
	}

	/// <summary>
	/// Reverses the four low bytes: bytes 12 34 56 78 that BitConverter read as 0x78563412 on a
	/// little-endian host become 0x12345678.
	/// </summary>
	private static uint SwapEndianness(ulong x)
	{
		return (uint)(((x & 0x000000ff) << 24) +
			((x & 0x0000ff00) << 8) +
			((x & 0x00ff0000) >> 8) +
			((x & 0xff000000) >> 24));
	}
	
	/// <summary>
	/// Only DateTime.MinValue, which is also the value of new DateTime() returned on failure,
	/// counts as invalid.
	/// </summary>
	public static bool IsValid(DateTime dt)
	{
		return !dt.Equals(DateTime.MinValue);
	}
	
	/// <summary>
	/// Sets a flag that the fetch loops check before each attempt and after each try; nothing here
	/// clears it.
	/// </summary>
	public static void Shutdown()
	{
		IsShuttingDown = true;
	}
}
}
