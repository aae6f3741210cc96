/*
 * Holds one shared SupportAssistClientHandler behind a lock: CreateInstance builds it on the first
 * call and returns that same object afterwards. Dispose releases it and sets Instance back to
 * null, so the next CreateInstance builds a new handler.
 */
namespace Torritix.App.Core.ServiceAccessor
{
    public static class SupportAssistBradburyClientFactory
    {
        public static SupportAssistClientHandler Instance { get; private set; }

        private static readonly object _InstanceLock = new object();

        public static SupportAssistClientHandler CreateInstance()
        {
            lock (_InstanceLock)
            {
                if (Instance == null)
                {
                    Instance = new SupportAssistClientHandler();
                }
                return Instance;
            }

        }
        public static void Dispose()
        {
            lock (_InstanceLock)
            {
                Instance?.Dispose();
                Instance = null;
            }
        }
    }
}
