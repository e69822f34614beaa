/*
 * Runs a tray-menu launcher that finds the xldb-database-proxy.exe install, starts, stops and
 * restarts it as a child process, and zips its log files on request. The form keeps one tracked
 * Process plus a ProcessStartInfo that is built once in the constructor and reused by every start.
 * Menu handlers go through do_start and do_stop, which both check the tracked process before
 * acting. Exit events arrive through process_exited, which updates the status text on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Compression;
using System.Windows.Forms;
namespace xldb_launcher {
	public partial class Form1 : Form {
		/// <summary>
		/// Configured once in the constructor and shared by every new Process that do_start
		/// creates.
		/// </summary>
		readonly ProcessStartInfo start_info = new ProcessStartInfo();
		/// <summary>
		/// The tracked proxy: null when none is known, otherwise either a process started here or
		/// one adopted at launch.
		/// </summary>
		Process process;
		/// <summary>
		/// Install folder where the executable was found; also the working directory and the place
		/// save_logs looks for log files.
		/// </summary>
		string root_dir;
		public Form1(string[] args) {
			InitializeComponent();
			Hide();
			string[] paths = {
				Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Programs\\Slider data",
				Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Slider data",
				Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Slider data",
			};
			root_dir = "";
			string fileName = "";
			bool found = false;
			// The folders are tried in order and the first one that holds the executable wins, so
			// a per-user install takes priority over Program Files.
			foreach (string path in paths) {
				root_dir = path;
				fileName = System.IO.Path.Combine(root_dir, "xldb-database-proxy.exe");
				found = System.IO.File.Exists(fileName);
				if (found) {
					break;
				}
			}
			// Returns before start_info is filled in, so no start is ever attempted without an
			// executable.
			if (found == false) {
				MessageBox.Show("Slider data installation not found", "Error starting app", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return;
			}
			start_info.FileName = fileName;
			start_info.CreateNoWindow = true;
			start_info.RedirectStandardOutput = false;
			start_info.RedirectStandardError = false;
			start_info.WorkingDirectory = root_dir;
			start_info.UseShellExecute = false;
			// Подцепить к себе существующий процесс, если вдруг лаунчер обновляется
			try {
				// An already running proxy is adopted rather than a second copy being started,
				// which also lets a relaunched launcher track the proxy it left running on quit.
				var processes = Process.GetProcessesByName("xldb-database-proxy");
				if (processes.Length > 0) {
					// Only the first process with this name is adopted.
					process = processes[0];
					status_text_box.Text = "Status: Started";
					process.EnableRaisingEvents = true;
					process.Exited += process_exited;
				}
			} catch (Exception) {
			}
			// Each "start" argument, in any case, calls do_start, but repeats return early while
			// the proxy is running.
			foreach (string arg in args) {
				if (string.Equals(arg, "start", StringComparison.OrdinalIgnoreCase) == true) {
					do_start();
				}
			}
		}
		// ------------------------------------------------------------------------------------
		// Starts proxy-server
		// ------------------------------------------------------------------------------------
		void do_start() {
			// Guard against a second copy: a live tracked process, started or adopted, makes this
			// a no-op.
			if (process != null && process.HasExited == false) {
				return;
			}
			status_text_box.Text = "Status: Starting..";
			try {
				// A new Process object is made on every start because a Process that has exited
				// cannot be started again.
				process = new Process();
				process.StartInfo = start_info;
				process.EnableRaisingEvents = true;
				process.Exited += process_exited;
				if (process.Start() == false) {
					MessageBox.Show("Error starting app", "Error starting app", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					status_text_box.Text = "Status: Stopped";
					return;
				}
			} catch (Exception e1) {
				process = null;
				MessageBox.Show(e1.Message ?? "", "Error starting app", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				status_text_box.Text = "Status: Stopped";
				return;
			}
			if (process != null && process.HasExited == false) {
				status_text_box.Text = "Status: Started";
			}
		}
		// ------------------------------------------------------------------------------------
		// Processes proxy-server closed
		// ------------------------------------------------------------------------------------
		void process_exited(object sender, EventArgs e) {
			// Exited fires on a worker thread, so the status change is marshalled to the UI
			// thread.
			this.Invoke(new MethodInvoker(() => {
				// Ignores the exit of an older process once a newer one is running; on restart the
				// killed process can report exiting after its replacement has started.
				if (process != null && sender != process && process.HasExited == false) {
					return;
				}
				status_text_box.Text = "Status: Stopped";
			}));
		}
		// ------------------------------------------------------------------------------------
		// Stops proxy-server
		// ------------------------------------------------------------------------------------
		void do_stop() {
			if (process == null) {
				status_text_box.Text = "Status: Stopped";
				return;
			}
			if (process.HasExited == true) {
				process = null;
				status_text_box.Text = "Status: Stopped";
				return;
			}
			status_text_box.Text = "Status: Stopping..";
			try {
				// WaitForExit blocks the UI thread until the kill completes, so status and process
				// are only cleared once the proxy is gone.
				process.Kill();
				process.WaitForExit();
			} catch (Exception e1) {
				MessageBox.Show(e1.Message ?? "", "Error stopping app", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// On failure process is kept and the status stays "Stopping..", so a following
				// do_start sees a live process and does nothing.
				return;
			}
			status_text_box.Text = "Status: Stopped";
			process = null;
		}
		// ------------------------------------------------------------------------------------
		// Starts process from tray menu
		// ------------------------------------------------------------------------------------
		void start_menu_item_Click(object sender, EventArgs e) {
			do_start();
		}
		// ------------------------------------------------------------------------------------
		// Выключение процесса (из контекстного меню)
		// ------------------------------------------------------------------------------------
		void stop_menu_item_Click(object sender, EventArgs e) {
			do_stop();
		}
		// ------------------------------------------------------------------------------------
		// Перезагрузка процесса (из контекстного меню)
		// ------------------------------------------------------------------------------------
		void restart_menu_item_Click(object sender, EventArgs e) {
			do_stop();
			do_start();
		}
		// ------------------------------------------------------------------------------------
		// Формирование debug-лога в домашнем каталоге пользователя
		// ------------------------------------------------------------------------------------
		void save_logs_menu_item_Click(object sender, EventArgs e) {
			// The proxy is stopped while its logs are read and started again at the end, whether
			// or not saving succeeded.
			do_stop();
			// Сформировать список файлов
			var files = new List<string>() {
				"xldb_back.log",
				"xldb-database-proxy.err.txt",
				"xldb-database-proxy.out.txt",
			};
			string user_home_path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			// The name has minute precision, and FileMode.Create overwrites, so two saves in the
			// same minute leave only the later archive.
			string zip_file_name = string.Format("xldb_logs_{0:yyyy_MM_dd_HH_mm}.zip", DateTime.Now);
			string zip_file_path = System.IO.Path.Combine(user_home_path, zip_file_name);
			try {
				// Сохранить
				using (var zip_file = new System.IO.FileStream(zip_file_path, System.IO.FileMode.Create)) {
					using (var zip_archive = new ZipArchive(zip_file, ZipArchiveMode.Create)) {
						foreach (string file_name in files) {
							string file_path = System.IO.Path.Combine(root_dir, file_name);
							// Missing log files are skipped; entries use the bare file name, so
							// the archive is flat.
							if (System.IO.File.Exists(file_path) == true) {
								zip_archive.CreateEntryFromFile(file_path, file_name);
							}
						}
					}
				}
				MessageBox.Show("Отладочная информация сохранена в " + zip_file_path, "Log saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Открыть в проводнике домашнюю папку пользователя
				Process.Start(new ProcessStartInfo {
					FileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
				});
			} catch (Exception e1) {
				MessageBox.Show(e1.Message ?? "", "Error on log saving", MessageBoxButtons.OK, MessageBoxIcon.Information);
				// A partly written archive is removed so no truncated zip is left behind.
				if (System.IO.File.Exists(zip_file_path) == true) {
					System.IO.File.Delete(zip_file_path);
				}
			}
			do_start();
		}
		// ------------------------------------------------------------------------------------
		// Отработка кнопки "Quit launcher" в меню
		// ------------------------------------------------------------------------------------
		void quitLauncherToolStripMenuItem_Click(object sender, EventArgs e) {
			// Closes only the launcher; the proxy is not stopped here and keeps running.
			Close();
		}
	}
}
