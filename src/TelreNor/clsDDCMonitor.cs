using System.Collections;

namespace TelreNor
{
	/// <summary>
	/// The commands that frmStatus shows.
	/// </summary>
	public class clsDDCMonitor : CollectionBase
	{
		public int Add(clsDDCCommand ddcCommand)
		{
			return List.Add(ddcCommand);
		}
	}
}
