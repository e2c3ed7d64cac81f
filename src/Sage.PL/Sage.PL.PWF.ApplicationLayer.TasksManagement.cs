// Sage.PL.PWF.ApplicationLayer.TasksManagement: the Sage Drive tasks of the current session.
using System;
using Sage.PL.PWF.Defs;

namespace Sage.PL.PWF.ApplicationLayer.TasksManagement
{
    public class PwfTaskEventArgs : EventArgs
    {
        public PwfTaskEventArgs(PwfTaskRecord task)
        {
            Task = task;
        }

        public PwfTaskRecord Task { get; }
    }

    // The tasks of the current session, from the task repository.
    public class TasksManager
    {
        private const short ActiveState = 1, FaultedState = 3;
        private readonly IPwfTaskRepository repository;
        private readonly SessionParameters session;

        public TasksManager(IPwfTaskRepository repository, SessionParameters session)
        {
            this.repository = repository;
            this.session = session;
        }

        public event EventHandler<PwfTaskEventArgs> TaskChanged;

        public bool CurrenSessionActiveTaskExists => repository.ExistsRecord(session.CompanyId, session.SessionId, ActiveState);

        public bool CurrenSessionFaultedTaskExists => repository.ExistsRecord(session.CompanyId, session.SessionId, FaultedState);

        // Sage Drive reports a task's new state.
        public void ReportTaskChanged(PwfTaskRecord task)
        {
            TaskChanged?.Invoke(this, new PwfTaskEventArgs(task));
        }
    }
}
