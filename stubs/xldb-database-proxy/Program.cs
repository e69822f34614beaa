// Stand-in for the database proxy server (xldb-database-proxy.exe), which can't be had here:
// it notes its start in xldb_back.log in its working directory, then runs until it is killed.
using System;
using System.IO;
using System.Threading;
namespace xldb_database_proxy {
	static class Program {
		static void Main() {
			File.AppendAllText("xldb_back.log", "started " + DateTime.Now.ToString("o") + Environment.NewLine);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
