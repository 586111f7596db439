/*
 * Declares a single callback, OnSpawn, for implementing types.
 */
namespace garlavio
{
    public interface ISpawnHandler
    {
        void OnSpawn();
    }
}
