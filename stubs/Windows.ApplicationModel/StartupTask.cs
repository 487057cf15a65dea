// Plain stand-in for Windows.ApplicationModel.StartupTask, the system's service for packaged apps
// that start at sign-in, which no registry here serves. It reports every task as disabled.
using System.Threading.Tasks;

namespace Windows.ApplicationModel
{
    public enum StartupTaskState
    {
        Disabled,
        DisabledByUser,
        Enabled
    }

    public class StartupTask
    {
        public StartupTaskState State { get; private set; } = StartupTaskState.Disabled;

        public static Task<StartupTask> GetAsync(string taskId) => Task.FromResult(new StartupTask());
    }
}
