/*
 * Maps a job's nested tasks onto one progress bar range from 0 to the maximum and reports the
 * result through the BackgroundWorker. Each SplitCurrentTask call divides the current range into
 * weighted sub-ranges and pushes them on a stack. NextSubTask steps through the innermost split,
 * popping finished splits so their parent moves on. SetProgressTotal and IncrementProgress place
 * the current task's steps within its range, and the state-changing methods lock, so several
 * threads can report at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace GeneralUserInterfaceComponents.Helpers
{
    /// <summary>
    /// Turns the weighted tasks and sub-tasks of a BackgroundWorker's job into one progress value between 0 and the
    /// progress bar's maximum, reported through the worker, and hands on the user's cancel requests.
    /// </summary>
    public class BackgroundWorkerProgressHandler : IBackgroundWorkerProgressHandler
    {
        /// <summary>
        /// One level of splitting: each sub-task's start and width on the bar, and which sub-task
        /// is running.
        /// </summary>
        private class Split
        {
            public double[] Starts;
            public double[] Spans;
            public int Index;
        }

        private readonly object _lock = new object();
        private readonly BackgroundWorker _backgroundWorker;
        private readonly DoWorkEventArgs _doWorkEventArgs;
        private readonly int _maximum;
        private readonly Stack<Split> _splits = new Stack<Split>();
        /// <summary>
        /// The bar range of the running task, which starts as the whole bar.
        /// </summary>
        private double _taskStart, _taskSpan;
        private long _progressTotal, _progress;
        /// <summary>
        /// Starts below any reportable value, so the first Report always sends.
        /// </summary>
        private int _lastReported = -1;

        public BackgroundWorkerProgressHandler(BackgroundWorker backgroundWorker, DoWorkEventArgs doWorkEventArgs, int maximum)
        {
            _backgroundWorker = backgroundWorker;
            _doWorkEventArgs = doWorkEventArgs;
            _maximum = maximum;
            _taskSpan = maximum;
        }

        public IBackgroundWorkerProgressHandler GetInterfaceForTasks()
        {
            return this;
        }

        public void SplitCurrentTask(params decimal[] weights)
        {
            lock (_lock)
            {
                var split = new Split { Starts = new double[weights.Length], Spans = new double[weights.Length] };
                decimal total = weights.Sum();
                double start = _taskStart;
                for (int i = 0; i < weights.Length; i++)
                {
                    split.Starts[i] = start;
                    // Example: with maximum 100 and weights 1 and 3, the starts are 0 and 25 and
                    // the spans 25 and 75; splitting the second again by 2 and 1 gives 25 to 75
                    // and 75 to 100. A zero total weight gives every sub-task a zero span.
                    split.Spans[i] = total > 0 ? _taskSpan * (double)(weights[i] / total) : 0;
                    start += split.Spans[i];
                }
                _splits.Push(split);
                // Starting a sub-task resets its step total to zero, so the bar stays at the
                // sub-task's start until SetProgressTotal is called.
                StartSubTask(split, 0, 0);
            }
        }

        public void NextSubTask(int progressTotal = 0)
        {
            lock (_lock)
            {
                while (_splits.Count > 0)
                {
                    var split = _splits.Peek();
                    if (split.Index + 1 < split.Starts.Length)
                    {
                        StartSubTask(split, split.Index + 1, progressTotal);
                        return;
                    }
                    _splits.Pop();
                }
                // Every split is done: the job is complete.
                _taskStart = _maximum;
                _taskSpan = 0;
                Report();
            }
        }

        public void SetProgressTotal(int progressTotal)
        {
            lock (_lock)
            {
                _progressTotal = progressTotal;
                _progress = 0;
                Report();
            }
        }

        public void IncrementProgress(int steps = 1)
        {
            lock (_lock)
            {
                _progress += steps;
                Report();
            }
        }

        public bool ProcessAnyCancelRequests()
        {
            if (!_backgroundWorker.CancellationPending) return false;
            // Marking the event args cancelled lets the worker's completion report the job as
            // cancelled.
            _doWorkEventArgs.Cancel = true;
            return true;
        }

        private void StartSubTask(Split split, int index, int progressTotal)
        {
            split.Index = index;
            _taskStart = split.Starts[index];
            _taskSpan = split.Spans[index];
            _progressTotal = progressTotal;
            _progress = 0;
            Report();
        }

        private void Report()
        {
            double fraction = _progressTotal > 0 ? Math.Min(1.0, (double)_progress / _progressTotal) : 0;
            // Example: a task starting at 25 with span 75, at 10 of 40 steps, gives 25 + 18.75,
            // truncated to 43; steps beyond the total count as done.
            int value = Math.Max(0, Math.Min(_maximum, (int)(_taskStart + _taskSpan * fraction)));
            // An unchanged value is not sent again, and ReportProgress is only called when the
            // worker allows it, since it throws otherwise.
            if (value == _lastReported) return;
            _lastReported = value;
            if (_backgroundWorker.WorkerReportsProgress) _backgroundWorker.ReportProgress(value);
        }
    }
}
