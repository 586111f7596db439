/*
 * Generic delegate taking a message of type T and the object that sent it.
 */
namespace garlavio
{
    public delegate void OnHandledMessage<T>(T message, object sender);
}
