/*
 * Declares a single-method contract, OnClosing, which returns a bool.
 */
namespace ZalriLor.Interfaces

{
    public interface IClosing
    {
        bool OnClosing();
    }
}
