using System;
using System.Collections;
using System.Configuration.Install;
using Com.Dordaren.InstallerActions;

namespace Com.Dordaren.Examples.InstallerHost
{
	/// <summary>
	/// Does the host's (InstallUtil's) part: hands the /key=value arguments to InstallerEntryPoint
	/// as Context.Parameters and calls Install.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			// Mono's InstallContext(string, string[]) keeps the leading '/' in each key and
			// lower-cases every value, so the parameters are filled here.
			InstallContext context = new InstallContext();

			foreach (string argument in args)
			{
				string[] pair = argument.TrimStart('/').Split(new char[] { '=' }, 2);
				context.Parameters[pair[0]] = pair.Length > 1 ? pair[1] : "";
			}

			InstallerEntryPoint installer = new InstallerEntryPoint();
			installer.Context = context;

			try
			{
				installer.Install(new Hashtable());
			}
			catch (Exception exception)
			{
				Console.Error.WriteLine(exception.Message);
				return 1;
			}

			return 0;
		}
	}
}
