/*
 * Shows a SqlServerConnStringBuilder in a small window: Main passes the first command-line
 * argument or null, the constructor loads a non-null value into the control, and OK prints the
 * control's ConnectionString to standard output and closes the window, so a calling script can
 * capture the edited string.
 */
using System;
using System.Windows.Forms;
using Com.Dordaren.SqlServerUtility.UI;

namespace Com.Dordaren.Examples.ConnStringBuilderDemo
{
	/// <summary>
	/// Shows a SqlServerConnStringBuilder loaded with the first command-line argument, if given.
	/// OK writes its ConnectionString to standard output and closes the form.
	/// </summary>
	public class DemoForm : Form
	{
		private SqlServerConnStringBuilder m_connStringBuilder = new SqlServerConnStringBuilder();
		private Button m_buttonOK = new Button();

		public DemoForm(string connectionString)
		{
			this.Text = "Connection String";
			this.ClientSize = new System.Drawing.Size(360, 160);
			this.m_connStringBuilder.Dock = DockStyle.Fill;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Dock = DockStyle.Bottom;
			this.m_buttonOK.Click += new EventHandler(this.m_buttonOK_Click);
			// The builder is added before the button, so the button is docked first and takes the
			// bottom strip, and the builder fills the rest; swapping the two Add calls would let
			// the builder cover the button.
			this.Controls.Add(this.m_connStringBuilder);
			this.Controls.Add(this.m_buttonOK);

			// With no argument the control keeps its initial empty state.
			if (connectionString != null)
			{
				this.m_connStringBuilder.ConnectionString = connectionString;
			}
		}

		private void m_buttonOK_Click(object sender, EventArgs e)
		{
			Console.WriteLine(this.m_connStringBuilder.ConnectionString);
			this.Close();
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			// Run blocks until the form closes, so Main ends after OK or after the window is
			// closed.
			Application.Run(new DemoForm(args.Length > 0 ? args[0] : null));
		}
	}
}
