/*
 * Declares an internal contract with two parameterless methods, AddNew and Delete.
 */
namespace NetControlLibrary.Parameters
{
	internal interface IEditableArrayControl
	{
		void AddNew();
		void Delete();
	}
}
