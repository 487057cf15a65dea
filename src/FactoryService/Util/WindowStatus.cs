using System.Runtime.InteropServices;

namespace FactoryService.Util
{
    public static class WindowStatus
    {
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint flags);

        /// <summary>
        /// Keeps the display and the system awake until EnableDisplayTimeout.
        /// </summary>
        public static void DisableDisplayTimeout()
        {
            SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);
        }

        /// <summary>
        /// Lets the display and the system sleep again.
        /// </summary>
        public static void EnableDisplayTimeout()
        {
            SetThreadExecutionState(ES_CONTINUOUS);
        }
    }
}
