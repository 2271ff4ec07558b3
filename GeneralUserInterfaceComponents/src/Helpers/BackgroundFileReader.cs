/*
 * Reads every non-empty line of a text file in the system default encoding and reports progress
 * through the handler in 1 KB steps. It stops early, returning the lines read so far, when the
 * handler reports a cancel request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GeneralUserInterfaceComponents.Helpers
{
    /// <summary>
    /// Reads a text file's non-empty lines on a background job, reporting progress by the part of the file read.
    /// </summary>
    public static class BackgroundFileReader
    {
        public static List<string> ReadFile(string filePath, IBackgroundWorkerProgressHandler progressHandler)
        {
            const int bytesPerStep = 1024;
            var lines = new List<string>();
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var reader = new StreamReader(stream, Encoding.Default))
            {
                // The total is one step more than the whole kilobytes, so a 5000-byte file has 5
                // steps and an empty file still has 1.
                progressHandler.SetProgressTotal((int)Math.Min(int.MaxValue, stream.Length / bytesPerStep + 1));
                long stepsDone = 0;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0) lines.Add(line);
                    // Position counts the bytes the reader has buffered ahead of the returned
                    // lines, so progress rises in jumps; cancellation is checked only when
                    // progress rises.
                    long steps = stream.Position / bytesPerStep;
                    if (steps <= stepsDone) continue;
                    progressHandler.IncrementProgress((int)(steps - stepsDone));
                    stepsDone = steps;
                    if (progressHandler.ProcessAnyCancelRequests()) break;
                }
            }
            return lines;
        }
    }
}
