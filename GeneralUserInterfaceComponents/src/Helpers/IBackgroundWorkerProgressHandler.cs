namespace GeneralUserInterfaceComponents.Helpers
{
    /// <summary>
    /// Progress of a lengthy background job made of weighted tasks and sub-tasks. Safe to call from several threads at once.
    /// </summary>
    public interface IBackgroundWorkerProgressHandler
    {
        /// <summary>Splits the current task into sub-tasks whose shares of it are in proportion to the weights, and starts the first.</summary>
        void SplitCurrentTask(params decimal[] weights);

        /// <summary>Ends the current sub-task and starts the next one with the given progress total. When the
        /// innermost split has no more sub-tasks, it is done and the enclosing split moves on instead.</summary>
        void NextSubTask(int progressTotal = 0);

        /// <summary>Sets the number of steps of the current (sub-)task and restarts its count.</summary>
        void SetProgressTotal(int progressTotal);

        void IncrementProgress(int steps = 1);

        /// <summary>True (and the job marked cancelled) when the user has asked to cancel.</summary>
        bool ProcessAnyCancelRequests();
    }
}
