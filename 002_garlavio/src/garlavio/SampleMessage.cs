/*
 * Empty struct with no fields, usable only as a type.
 */
namespace garlavio
{
    public struct SampleMessage
    {
    }
}
