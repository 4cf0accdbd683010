using System;
using Calmelix.Core;

namespace Calmelix
{
	/// <summary>
	/// The start of the client: MainForm's constructor logs in, builds the main window and runs it.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			new MainForm();
		}
	}
}
