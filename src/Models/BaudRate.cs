/*
 * Pairs a shown label with a baud rate's byte code.
 */
namespace ZalriLor.Models
{
    public class BaudRate
    {
        public string DisplayName
        {
            get; set;
        }

        public byte Value
        {
             get; set;
        }

    }
}
