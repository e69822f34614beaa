/*
 * Drives the launcher's Form1 end to end against a real proxy process. Each test instance builds
 * its own data folder and copies the proxy executable into it. Forms are made through launch,
 * clicked through private menu items fetched by reflection, and checked through the private status
 * box and process field. Proxies are also looked up by name. A timer polling on the test's UI
 * thread closes every window other than Form1 and records its title, so the launcher's message
 * boxes return and can be asserted on. Dispose kills proxies by name and removes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
namespace xldb_launcher.Tests {
	// Each test installs the proxy stand-in into a temporary "Slider data" folder, found through
	// XDG_DATA_HOME (Mono, MONO_IOMAP=all), and drives the real Form1 through its menu items.
	public class LauncherTests : IDisposable {
		static readonly string test_dir = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// A GUID-named folder for each test instance, so tests never share an installation or its
		/// logs.
		/// </summary>
		readonly string data_home = Path.Combine(Path.GetTempPath(), "xldb_tests_" + Guid.NewGuid().ToString("N"));
		readonly string install_dir;
		readonly List<Form> forms = new List<Form>();
		/// <summary>
		/// This is the Windows Forms timer, so its ticks run on the thread that pumps messages. It
		/// checks for open dialogs every 100 ms.
		/// </summary>
		readonly Timer dialog_timer = new Timer { Interval = 100 };
		readonly List<string> dialogs = new List<string>();

		public LauncherTests() {
			install_dir = Path.Combine(data_home, "Programs", "Slider data");
			Directory.CreateDirectory(install_dir);
			// The wildcard copies the executable along with any file whose name starts the same
			// way.
			foreach (string file in Directory.GetFiles(Path.Combine(test_dir, "proxy"), "xldb-database-proxy*")) {
				File.Copy(file, Path.Combine(install_dir, Path.GetFileName(file)));
			}
			// Setting this changes the whole process, so it applies to every Form1 created
			// afterwards.
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", data_home);
			// Message boxes block the test's thread: they are closed from their own modal loop.
			dialog_timer.Tick += (sender, e) => {
				// ToList takes a snapshot first, because closing a form changes
				// Application.OpenForms while it is being walked.
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form is Form1 == false).ToList()) {
					dialogs.Add(dialog.Text);
					dialog.Close();
				}
			};
			dialog_timer.Start();
		}

		public void Dispose() {
			dialog_timer.Dispose();
			forms.ForEach(form => form.Dispose());
			// Proxies are matched by name, not only through the forms. This catches ones started
			// by one form and adopted by another. WaitForExit lets each one end before the folder
			// is deleted.
			foreach (Process proxy in Process.GetProcessesByName("xldb-database-proxy")) {
				proxy.Kill();
				proxy.WaitForExit();
			}
			Directory.Delete(data_home, true);
		}

		// Like Application.Run in Program, gives the form its handle: process_exited invokes on it.
		Form1 launch(params string[] args) {
			var form = new Form1(args);
			forms.Add(form);
			// Reading Handle creates the window handle if it does not exist yet.
			Assert.NotEqual(IntPtr.Zero, form.Handle);
			return form;
		}

		/// <summary>
		/// This reads non-public instance fields by name. If a field is renamed, GetField returns
		/// null and the call throws.
		/// </summary>
		static T field<T>(Form1 form, string name) {
			return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		static void click(Form1 form, string item) {
			field<ToolStripMenuItem>(form, item).PerformClick();
		}

		static string status(Form1 form) {
			return field<ToolStripTextBox>(form, "status_text_box").Text;
		}

		static Process proxy(Form1 form) {
			return field<Process>(form, "process");
		}

		static bool running(int pid) {
			// A pid counts only if it belongs to a process with the proxy's name.
			return Process.GetProcessesByName("xldb-database-proxy").Any(p => p.Id == pid);
		}

		[Fact]
		public void start_argument_starts_proxy_in_installation() {
			var form = launch("start");
			Assert.Equal("Status: Started", status(form));
			Assert.True(running(proxy(form).Id));
			// Waits up to 50 × 100 ms = 5 s for the proxy to write its log.
			for (int i = 0; i < 50 && File.Exists(Path.Combine(install_dir, "xldb_back.log")) == false; i++) {
				System.Threading.Thread.Sleep(100);
			}
			Assert.True(File.Exists(Path.Combine(install_dir, "xldb_back.log")));
		}

		[Fact]
		public void missing_installation_shows_error_and_ends() {
			Directory.Delete(install_dir, true);
			// Calls Program.Main through the assembly's entry point, passing the argument array
			// {"start"}.
			typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "start" } });
			Assert.Equal(new[] { "Error starting app" }, dialogs);
			Assert.Empty(Process.GetProcessesByName("xldb-database-proxy"));
		}

		[Fact]
		public void start_menu_starts_one_proxy() {
			var form = launch();
			Assert.Equal("Status: Stopped", status(form));
			// A start that fails leaves nothing behind that breaks the next start.
			string exe = Path.Combine(install_dir, "xldb-database-proxy.exe");
			// With the executable moved away, the first start must fail.
			File.Move(exe, exe + ".moved");
			click(form, "start_menu_item");
			Assert.Equal(new[] { "Error starting app" }, dialogs);
			Assert.Equal("Status: Stopped", status(form));
			File.Move(exe + ".moved", exe);
			click(form, "start_menu_item");
			Assert.Equal("Status: Started", status(form));
			int pid = proxy(form).Id;
			// Clicking start while a proxy runs must not spawn a second one, so only the first pid
			// remains.
			click(form, "start_menu_item");
			Assert.Equal(new[] { pid }, Process.GetProcessesByName("xldb-database-proxy").Select(p => p.Id));
		}

		[Fact]
		public void stop_menu_kills_adopted_proxy() {
			// One form starts the proxy. The second form, launched without arguments, adopts it
			// and can stop it.
			int pid = proxy(launch("start")).Id;
			var form = launch();
			click(form, "stop_menu_item");
			Assert.Equal("Status: Stopped", status(form));
			Assert.False(running(pid));
		}

		[Fact]
		public void restart_menu_starts_new_proxy() {
			var form = launch("start");
			var old_proxy = proxy(form);
			int pid = old_proxy.Id;
			click(form, "restart_menu_item");
			Assert.Equal("Status: Started", status(form));
			// The old proxy has ended before the new one starts.
			Assert.True(old_proxy.HasExited);
			Assert.False(running(pid));
			Assert.True(running(proxy(form).Id));
		}

		[Fact]
		public void proxy_ending_by_itself_turns_status_to_stopped() {
			// The launcher that started the proxy and the one that adopted it both see it end.
			var started = launch("start");
			var adopted = launch();
			proxy(started).Kill();
			// Waits up to 100 × 50 ms = 5 s. DoEvents pumps the messages so that each form's
			// invoke from the exit event gets processed.
			for (int i = 0; i < 100 && (status(started) != "Status: Stopped" || status(adopted) != "Status: Stopped"); i++) {
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			Assert.Equal("Status: Stopped", status(started));
			Assert.Equal("Status: Stopped", status(adopted));
		}

		[Fact]
		public void quit_leaves_proxy_running_for_next_launcher() {
			var form = launch("start");
			int pid = proxy(form).Id;
			click(form, "quitLauncherToolStripMenuItem");
			Assert.True(form.IsDisposed);
			Assert.True(running(pid));
			var next = launch();
			Assert.Equal("Status: Started", status(next));
			Assert.Equal(pid, proxy(next).Id);
		}

		[Fact]
		public void save_logs_zips_present_logs_and_restarts_proxy() {
			var form = launch("start");
			int pid = proxy(form).Id;
			File.WriteAllText(Path.Combine(install_dir, "xldb_back.log"), "back");
			File.WriteAllText(Path.Combine(install_dir, "xldb-database-proxy.err.txt"), "err");
			string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			DateTime before = DateTime.Now.AddSeconds(-1);
			// Counts only zips written from one second before the click, so older zips in the home
			// folder are ignored.
			Func<IEnumerable<string>> new_zips = () => Directory.GetFiles(home, "xldb_logs_*.zip").Where(path => File.GetLastWriteTime(path) >= before);
			string[] entries = null;
			// The zip is read while the "Log saved" message is still open.
			dialog_timer.Tick += (sender, e) => {
				// Tick handlers run in the order they were added. So this one sees the title the
				// constructor's handler recorded earlier in the same tick, and reads the zip only
				// once.
				if (entries == null && dialogs.Count == 1) {
					using (var zip = ZipFile.OpenRead(new_zips().Single())) {
						entries = zip.Entries.Select(entry => entry.FullName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
					}
				}
			};
			// The finally block deletes this test's zips from the real home folder even if the
			// click throws.
			try {
				click(form, "save_logs_menu_item");
			} finally {
				foreach (string path in new_zips()) {
					File.Delete(path);
				}
			}
			Assert.Equal("Log saved", dialogs[0]);
			// Ordinal order puts '-' before '_', which fixes the expected order.
			Assert.Equal(new[] { "xldb-database-proxy.err.txt", "xldb_back.log" }, entries);
			Assert.Equal("Status: Started", status(form));
			// Saving the logs also restarts the proxy: the old pid is gone and a new proxy runs.
			Assert.False(running(pid));
			Assert.True(running(proxy(form).Id));
		}
	}
}
