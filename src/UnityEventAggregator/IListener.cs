/*
 * Contract for receivers of type-T messages sent through the event aggregator.
 */
namespace UnityEventAggregator {
    public interface IListener<T>
    {
        void Handle(T message);
    }
}
