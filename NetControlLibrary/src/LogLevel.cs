/*
 * Declares an internal enumeration of Info, Error and None, numbered 0 to 2.
 */
namespace NetControlLibrary {
	internal enum LogLevel {
		Info,
		Error,
		None
	}
}
