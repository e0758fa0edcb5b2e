/*
 * Declares an internal enumeration of six values, None through FullPath, numbered from zero.
 */
namespace NetControlLibrary.ManualConsole
{
	internal enum MatchRes
	{
		None,
		Pop,
		Part,
		Full,
		FullPar,
		FullPath
	}
}
