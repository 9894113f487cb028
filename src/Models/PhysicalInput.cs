/*
 * A public input type with no fields or state.
 */
namespace ZalriLor.Models
{
    public class PhysicalInput
    {
        public PhysicalInput()
        {

        }
    }
}
