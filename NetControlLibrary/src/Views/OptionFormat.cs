namespace NetControlLibrary.Views
{
	/// <summary>
	/// The values are 0 to 7 in declared order, so inserting one renumbers those after it.
	/// </summary>
	public enum OptionFormat {
		YesNo,
		NoZero,
		Mem,
		AsIs,
		Octo,
		Dist,
		Mask,
		Lat,
		}
}
