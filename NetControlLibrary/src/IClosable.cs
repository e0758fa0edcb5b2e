/*
 * Declares a contract with one Close method that returns a bool.
 */
namespace NetControlLibrary {
    public interface IClosable {
        bool Close();
    }
}
