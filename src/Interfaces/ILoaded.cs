/*
 * Declares a single-method contract, OnLoaded, taking nothing and returning nothing.
 */
namespace ZalriLor.Interfaces

{
    public interface ILoaded
    {
        void OnLoaded();
    }
}
