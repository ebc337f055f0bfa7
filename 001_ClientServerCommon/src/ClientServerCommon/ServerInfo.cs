/*
 * Parses a server endpoint from text of the form "host 5000 5001": address, main port, then
 * file-request port.
 */
using System;
using System.Runtime.CompilerServices;

namespace ClientServerCommon
{
	/// <summary>
	/// Адрес и порт сервера
	/// </summary>
	public class ServerInfo
	{
		public string ServerIp;
		public int Port;
		public int FileRequestPort;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ServerInfo Parse(string str)
		{
			// Splits on single spaces, so doubled spaces yield empty parts that make
			// Convert.ToInt32 throw; fewer than three parts throws IndexOutOfRangeException, and
			// extra parts are ignored.
			string[] p = str.Trim().Split(' ');

			return new ServerInfo
			{
				ServerIp = p[0],
				Port = Convert.ToInt32(p[1]),
				FileRequestPort = Convert.ToInt32(p[2]),
			};
		}
	}
}
