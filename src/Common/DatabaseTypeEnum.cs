namespace Com.Dordaren.Common
{
	/// <summary>
	/// Identifies the type of a database.
	/// </summary>
	public enum DatabaseTypeEnum
	{
		/// <summary>
		/// Numbers are explicit, and SqlServer2005 is 4 after Unknown, so a new member needs its
		/// own unused number.
		/// </summary>
		SqlServer2000 = 1,
		Oracle9i = 2,
		Unknown = 3,
		SqlServer2005 = 4
	}
}
