using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;

namespace Com.Dordaren.InstallerActions
{
	/// <summary>
	/// This installer runs the action named by the "action" parameter:
	/// either virtual directory security or configuration file editing.
	/// </summary>
	[RunInstaller(true)]
	public class InstallerEntryPoint : Installer
	{
		private System.ComponentModel.IContainer components = null;

		public InstallerEntryPoint()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The "action" parameter is compared exactly and is case-sensitive. A missing or unknown
		/// value throws, which fails the installation.
		/// </summary>
		public override void Install(IDictionary stateSaver)
		{
			string action = Context.Parameters["action"];

			if (action == "VirtualDirectorySecurity")
			{
				// Both actions receive the whole parameter set and read their own keys from it.
				IISActiveDirectoryUtility.SetSecurity(Context.Parameters);
			}
			else if (action == "ConfigurationFiles")
			{
				EditConfigurationFilesAction theAction = new EditConfigurationFilesAction();

				theAction.Install(Context.Parameters);	
			}
			else
			{
				throw new InvalidOperationException(string.Format("Invalid action ({0}).", action));
			}



		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
