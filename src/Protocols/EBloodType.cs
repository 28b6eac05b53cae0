/*
 * Lists blood types, with None as the zero default value.
 */
namespace Protocols
{
    public enum EBloodType
    {
        None,
        A,
        B,
        AB,
        O,
    }
}
