/*
 * Declares a public three-member enumeration named Access, numbered from zero.
 */
namespace NetControlLibrary.Parameters
{
    public enum Access {
        R,
        W,
        Rw
    }
}
