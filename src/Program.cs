using System;
using System.Windows.Forms;
namespace xldb_launcher {
	static class Program {
		// ------------------------------------------------------------------------------------
		// Entry point: runs the tray form, unless it closed itself on start
		// ------------------------------------------------------------------------------------
		[STAThread]
		static void Main(string[] args) {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			var form = new Form1(args);
			if (form.IsDisposed == false) {
				Application.Run(form);
			}
		}
	}
}
