/*
 * Declares a single callback, OnDespawn, for implementing types.
 */
namespace garlavio
{
    public interface IDespawnHandler
    {
        void OnDespawn();
    }
}
