namespace xldb_launcher {
	partial class Form1 {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.main_tray_icon = new System.Windows.Forms.NotifyIcon(this.components);
			this.main_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.status_text_box = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.start_menu_item = new System.Windows.Forms.ToolStripMenuItem();
			this.stop_menu_item = new System.Windows.Forms.ToolStripMenuItem();
			this.restart_menu_item = new System.Windows.Forms.ToolStripMenuItem();
			this.save_logs_menu_item = new System.Windows.Forms.ToolStripMenuItem();
			this.quitLauncherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.main_menu.SuspendLayout();
			this.SuspendLayout();
			// 
			// main_tray_icon
			// 
			this.main_tray_icon.ContextMenuStrip = this.main_menu;
			this.main_tray_icon.Icon = ((System.Drawing.Icon)(resources.GetObject("main_tray_icon.Icon")));
			this.main_tray_icon.Text = "Slider Data Proxy";
			this.main_tray_icon.Visible = true;
			// 
			// main_menu
			// 
			this.main_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.status_text_box,
            this.toolStripSeparator1,
            this.start_menu_item,
            this.stop_menu_item,
            this.restart_menu_item,
            this.save_logs_menu_item,
            this.quitLauncherToolStripMenuItem});
			this.main_menu.Name = "main_menu";
			this.main_menu.Size = new System.Drawing.Size(161, 145);
			// 
			// status_text_box
			// 
			this.status_text_box.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.status_text_box.MaxLength = 200;
			this.status_text_box.Name = "status_text_box";
			this.status_text_box.Size = new System.Drawing.Size(100, 23);
			this.status_text_box.Text = "Status: Stopped";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
			// 
			// start_menu_item
			// 
			this.start_menu_item.Name = "start_menu_item";
			this.start_menu_item.Size = new System.Drawing.Size(160, 22);
			this.start_menu_item.Text = "Start";
			this.start_menu_item.Click += new System.EventHandler(this.start_menu_item_Click);
			// 
			// stop_menu_item
			// 
			this.stop_menu_item.Name = "stop_menu_item";
			this.stop_menu_item.Size = new System.Drawing.Size(160, 22);
			this.stop_menu_item.Text = "Stop";
			this.stop_menu_item.Click += new System.EventHandler(this.stop_menu_item_Click);
			// 
			// restart_menu_item
			// 
			this.restart_menu_item.Name = "restart_menu_item";
			this.restart_menu_item.Size = new System.Drawing.Size(160, 22);
			this.restart_menu_item.Text = "Restart";
			this.restart_menu_item.Click += new System.EventHandler(this.restart_menu_item_Click);
			// 
			// save_logs_menu_item
			// 
			this.save_logs_menu_item.Name = "save_logs_menu_item";
			this.save_logs_menu_item.Size = new System.Drawing.Size(160, 22);
			this.save_logs_menu_item.Text = "Save logs";
			this.save_logs_menu_item.Click += new System.EventHandler(this.save_logs_menu_item_Click);
			// 
			// quitLauncherToolStripMenuItem
			// 
			this.quitLauncherToolStripMenuItem.Name = "quitLauncherToolStripMenuItem";
			this.quitLauncherToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.quitLauncherToolStripMenuItem.Text = "Quit launcher";
			this.quitLauncherToolStripMenuItem.Click += new System.EventHandler(this.quitLauncherToolStripMenuItem_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(257, 40);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "XLDB Launcher";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.main_menu.ResumeLayout(false);
			this.main_menu.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.NotifyIcon main_tray_icon;
		private System.Windows.Forms.ContextMenuStrip main_menu;
		private System.Windows.Forms.ToolStripMenuItem start_menu_item;
		private System.Windows.Forms.ToolStripMenuItem stop_menu_item;
		private System.Windows.Forms.ToolStripMenuItem restart_menu_item;
		private System.Windows.Forms.ToolStripMenuItem save_logs_menu_item;
		private System.Windows.Forms.ToolStripTextBox status_text_box;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem quitLauncherToolStripMenuItem;
	}
}
