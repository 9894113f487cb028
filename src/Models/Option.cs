/*
 * Declares small option sets: NOT-operation widths or no-op, and module kinds.
 */
namespace ZalriLor.Models
{
    public enum enumNOTOperationOptions
    {
        bit1,
        bit16,
        No_OP,
    }

    public enum ModuleType
    {
        NA,
        IO,
        BRIDGE,
    }
}
