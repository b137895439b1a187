using System.Threading;

namespace IXTELIO_RGB_Sync_Ani
{
    /// <summary>
    /// Hands work from the animation thread to the UI thread. Initialize is called on the UI
    /// thread and keeps its synchronization context; Invoke posts to it (and does not wait, so
    /// a Stop_Ani on the UI thread that waits for the animation thread cannot block on it).
    /// </summary>
    public static class Adapter
    {
        private static SynchronizationContext context;

        public static void Initialize()
        {
            context = SynchronizationContext.Current;
        }

        public static void Invoke(SendOrPostCallback callback, object state)
        {
            if (context == null)
            {
                callback(state);
                return;
            }
            context.Post(callback, state);
        }
    }
}
