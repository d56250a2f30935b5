/*
 * Adds an overridable Clear hook, empty by default, to the shared per-type instance.
 */
namespace Pelvevan.Hall.EventDispatchSync
{
    public abstract class EventData<T> : SharedValue<T> where T : class, new()
    {
        protected EventData()
        {
        }
        public virtual void Clear()
        {
        }

    }
}
