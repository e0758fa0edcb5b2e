/*
 * Declares string output and input handlers and a method that sends a ClientDataPacket and returns
 * one.
 */
using BraleTra.ServiceTypes;

namespace NetControlLibrary.ManualConsole
{
	internal interface IManualController  {
		void DispachedOut (string s);
		ClientDataPacket SendManualPack (ClientDataPacket packet);
		void OnEnter (string s);
	}
}
