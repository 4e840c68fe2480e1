/*
 * Gives a form fields for SQL Server connection details: text boxes for server, user name,
 * password and database, plus an integrated-security checkbox. The ConnectionString setter parses
 * a string into one shared DbConnectionInfo and fills the controls from it. The getter copies the
 * control values back into that same instance and returns the string it builds. Changes to the
 * checkbox turn the user name and password boxes on or off.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Com.Dordaren.SqlServerUtility.UI
{
	public class SqlServerConnStringBuilder : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel m_panelLabels;
		private System.Windows.Forms.Panel m_panelTextboxes;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox m_textUID;
		private System.Windows.Forms.TextBox m_textPWD;
		private System.Windows.Forms.TextBox m_textServer;
		private System.Windows.Forms.TextBox m_textDatabaseName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox m_chkIsIntegratedSecurity;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Shared by both halves of ConnectionString: the setter parses into it, and the getter
		/// overwrites its fields from the controls before reading its string back.
		/// </summary>
		private Common.DbConnectionInfo m_databaseConnection = new Common.DbConnectionInfo();

		public SqlServerConnStringBuilder()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public string Server
		{
			get
			{
				return this.m_textServer.Text;
			}
		}

		public string Username
		{
			get
			{
				return this.m_textUID.Text;
			}
		}


		public string Database
		{
			get
			{
				return this.m_textDatabaseName.Text;
			}
		}

		public string Password
		{
			get
			{
				return this.m_textPWD.Text;
			}
		}

		/// <summary>
		/// Setting this raises CheckedChanged only when the value actually changes, and that
		/// handler updates which credential boxes are enabled.
		/// </summary>
		public bool IsUsingIntegratedSecurity
		{
			set
			{
				this.m_chkIsIntegratedSecurity.Checked = value;
			}
			get
			{
				return this.m_chkIsIntegratedSecurity.Checked;
			}
		}

		public string ConnectionString
		{
			get
			{
				this.m_databaseConnection.DatabaseType = Common.DatabaseTypeEnum.SqlServer2000;
				this.m_databaseConnection.InitialCatalog = this.m_textDatabaseName.Text;
				this.m_databaseConnection.Password = this.m_textPWD.Text;
				this.m_databaseConnection.UserName = this.m_textUID.Text;

				// This changes the server box the user sees. Replace swaps every occurrence, so
				// "localhost\SQLEXPRESS" becomes "(local)\SQLEXPRESS". The StartsWith check is
				// case-sensitive, so "LocalHost" or "myhost" is left as typed.
				if (this.m_textServer.Text.StartsWith("localhost"))
				{
					// switch out for (local) string
					this.m_textServer.Text = 
						this.m_textServer.Text.Replace("localhost", "(local)");
				}

				this.m_databaseConnection.ServerName = this.m_textServer.Text;
				this.m_databaseConnection.UseIntegratedSecurity = this.m_chkIsIntegratedSecurity.Checked;

				return this.m_databaseConnection.ConnectionString;
			}
			set
			{
				this.m_databaseConnection.ConnectionString = value;

				this.m_textDatabaseName.Text = this.m_databaseConnection.InitialCatalog;
				this.m_textPWD.Text = this.m_databaseConnection.Password ;
				this.m_textUID.Text = this.m_databaseConnection.UserName ;
				this.m_textServer.Text = this.m_databaseConnection.ServerName;
				this.m_chkIsIntegratedSecurity.Checked = this.m_databaseConnection.UseIntegratedSecurity;

				// Makes the enabled state match the parsed flag even when assigning Checked raised
				// no CheckedChanged because the value did not change.
				this.SetEnabledDisabled();
			}
		}

		/// <summary>
		/// While integrated security is ticked, both credential boxes are disabled but keep their
		/// text, and the ConnectionString getter still copies that text into the connection info.
		/// </summary>
		private void SetEnabledDisabled()
		{
			if (this.m_chkIsIntegratedSecurity.Checked == true)
			{
				this.m_textUID.Enabled = false;
				this.m_textPWD.Enabled = false;
			}
			else
			{
				this.m_textUID.Enabled = true;
				this.m_textPWD.Enabled = true;
			}
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_panelLabels = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_panelTextboxes = new System.Windows.Forms.Panel();
			this.m_chkIsIntegratedSecurity = new System.Windows.Forms.CheckBox();
			this.m_textDatabaseName = new System.Windows.Forms.TextBox();
			this.m_textPWD = new System.Windows.Forms.TextBox();
			this.m_textUID = new System.Windows.Forms.TextBox();
			this.m_textServer = new System.Windows.Forms.TextBox();
			this.m_panelLabels.SuspendLayout();
			this.m_panelTextboxes.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelLabels
			// 
			this.m_panelLabels.Controls.Add(this.label4);
			this.m_panelLabels.Controls.Add(this.label3);
			this.m_panelLabels.Controls.Add(this.label2);
			this.m_panelLabels.Controls.Add(this.label1);
			this.m_panelLabels.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelLabels.Location = new System.Drawing.Point(0, 0);
			this.m_panelLabels.Name = "m_panelLabels";
			this.m_panelLabels.Size = new System.Drawing.Size(112, 224);
			this.m_panelLabels.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "Database";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Password";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "User Name";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Server";
			// 
			// m_panelTextboxes
			// 
			this.m_panelTextboxes.Controls.Add(this.m_chkIsIntegratedSecurity);
			this.m_panelTextboxes.Controls.Add(this.m_textDatabaseName);
			this.m_panelTextboxes.Controls.Add(this.m_textPWD);
			this.m_panelTextboxes.Controls.Add(this.m_textUID);
			this.m_panelTextboxes.Controls.Add(this.m_textServer);
			this.m_panelTextboxes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelTextboxes.Location = new System.Drawing.Point(112, 0);
			this.m_panelTextboxes.Name = "m_panelTextboxes";
			this.m_panelTextboxes.Size = new System.Drawing.Size(248, 224);
			this.m_panelTextboxes.TabIndex = 1;			
			this.m_panelTextboxes.Paint += new System.Windows.Forms.PaintEventHandler(this.m_panelTextboxes_Paint);
			// 
			// m_chkIsIntegratedSecurity
			// 
			this.m_chkIsIntegratedSecurity.Location = new System.Drawing.Point(16, 104);
			this.m_chkIsIntegratedSecurity.Name = "m_chkIsIntegratedSecurity";
			this.m_chkIsIntegratedSecurity.Size = new System.Drawing.Size(216, 24);
			this.m_chkIsIntegratedSecurity.TabIndex = 4;
			this.m_chkIsIntegratedSecurity.Text = "Use Integrated Security";
			this.m_chkIsIntegratedSecurity.CheckedChanged += new System.EventHandler(this.m_chkIsIntegratedSecurity_CheckedChanged);
			// 
			// m_textDatabaseName
			// 
			this.m_textDatabaseName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_textDatabaseName.Location = new System.Drawing.Point(8, 80);
			this.m_textDatabaseName.Name = "m_textDatabaseName";
			this.m_textDatabaseName.Size = new System.Drawing.Size(232, 20);
			this.m_textDatabaseName.TabIndex = 3;
			// 
			// m_textPWD
			// 
			this.m_textPWD.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_textPWD.Location = new System.Drawing.Point(8, 56);
			this.m_textPWD.Name = "m_textPWD";
			this.m_textPWD.Size = new System.Drawing.Size(232, 20);
			this.m_textPWD.TabIndex = 2;
			// 
			// m_textUID
			// 
			this.m_textUID.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_textUID.Location = new System.Drawing.Point(8, 32);
			this.m_textUID.Name = "m_textUID";
			this.m_textUID.Size = new System.Drawing.Size(232, 20);
			this.m_textUID.TabIndex = 1;
			// 
			// m_textServer
			// 
			this.m_textServer.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_textServer.Location = new System.Drawing.Point(8, 8);
			this.m_textServer.Name = "m_textServer";
			this.m_textServer.Size = new System.Drawing.Size(232, 20);
			this.m_textServer.TabIndex = 0;
			// 
			// SqlServerConnStringBuilder
			// 
			this.Controls.Add(this.m_panelTextboxes);
			this.Controls.Add(this.m_panelLabels);
			this.Name = "SqlServerConnStringBuilder";
			this.Size = new System.Drawing.Size(360, 224);
			this.m_panelLabels.ResumeLayout(false);
			this.m_panelTextboxes.ResumeLayout(false);
			this.m_panelTextboxes.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private void m_panelTextboxes_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// Keeps the credential boxes in step with every change to the checkbox, whether the user
		/// or code made it.
		/// </summary>
		private void m_chkIsIntegratedSecurity_CheckedChanged(object sender, System.EventArgs e)
		{
            this.SetEnabledDisabled();
        }
	}
}
