/*
 * Declares an Edited flag plus ResetDataContext and CashDataContext methods.
 */
namespace NetControlLibrary
{
	public interface IGuiSettings
	{
		void ResetDataContext ();
		void CashDataContext ();
		bool Edited { get; set; }
	}
}
