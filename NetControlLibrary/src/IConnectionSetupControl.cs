/*
 * Declares an internal contract for controls that take a ConnectionSet, track edit flags and
 * return settings.
 */
using BraleTra.ServiceTypes;

namespace NetControlLibrary
{
	internal interface IConnectionSetupControl
	{
		bool Edited { get; set; }
		bool Editing { get; set; }
		void Init(ConnectionSet Params);
		ConnectionSet GetSettings();
		void Set();
		void Reset();
	}
}
