/*
 * Declares the handler type that receives a sender and LocaleChangeArgs.
 */
namespace NetControlLibrary {
    public delegate void LocaleChanged(object sender, LocaleChangeArgs args);
}
