using System;

namespace VPAdo
{
	/// <summary>
	/// A row of the user-data schema's version table: the columns the schema updates insert.
	/// </summary>
	public class Note
	{
		public long Version { get; set; }

		public DateTime CreateDate { get; set; }
	}
}
