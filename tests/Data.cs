/*
 * Static helpers shared by every test class. Each test gets a fresh temp folder, and two
 * environment variables point the data manager and the plan client at it. Bar rows are written as
 * CSV lines ten minutes apart from a fixed first bar, and plan rows as tab-separated lines. Until
 * polls a condition while pumping Windows Forms messages. The assembly attribute turns off xUnit's
 * parallel runs, since the environment variables and the open forms belong to the whole process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MetaStock.DataAPI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solid.Metastock.Tests
{
    /// <summary>
    /// Each test's own data folder and plans file, set up as the README's start command does.
    /// </summary>
    internal static class Data
    {
        public static readonly DateTime FirstBar = new DateTime(2026, 12, 11, 8, 0, 0);

        public static string NewFolder()
        {
            // A new GUID per call keeps each test's files apart from those of other tests.
            var folder = Path.Combine(Path.GetTempPath(), "solid-metastock-tests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable(TimeSeriesDataManager.DataFolderVariable, folder);
            Environment.SetEnvironmentVariable(ApexSolid.DayTradingPlanClient.PlansFileVariable, Path.Combine(folder, "plans.tsv"));
            return folder;
        }

        /// <summary>
        /// Bar i is stamped FirstBar plus 10·i minutes, with fixed open, high and low; Row(3,
        /// 0.6645) is stamped 08:30.
        /// </summary>
        public static string Row(int index, double close)
        {
            return Line(FirstBar.AddMinutes(10 * index), 0.6600, 0.6650, 0.6590, close);
        }

        public static string Line(DateTime time, double open, double high, double low, double close)
        {
            // The invariant culture prints prices with a dot whatever the machine's locale.
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm},{1},{2},{3},{4}", time, open, high, low, close);
        }

        /// <summary>
        /// Written whole and then moved in, so that the feed never reads half a file.
        /// </summary>
        public static void Write(string path, IEnumerable<string> lines)
        {
            File.WriteAllLines(path + ".tmp", lines);
            // File.Move throws if the target exists, so the old file is deleted first; for that
            // moment the path is missing.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            File.Move(path + ".tmp", path);
        }

        public static void Bars(string folder, string symbol, int count)
        {
            // Closes rise 0.0001 a bar: bar 0 closes at 0.6600 and bar 99 at about 0.6699.
            Write(Path.Combine(folder, symbol + ".csv"), Enumerable.Range(0, count).Select(i => Row(i, 0.6600 + i * 0.0001)));
        }

        public static string Plan(string symbol, string name, string direction, DateTime start, string entry, string stop, string targets, string notes)
        {
            // Columns: a new GUID, symbol, name, direction, start, end three hours later, entry,
            // stop, comma-separated targets and notes.
            return string.Join("\t", Guid.NewGuid(), symbol, name, direction, start.ToString("yyyy-MM-dd HH:mm"),
                               start.AddHours(3).ToString("yyyy-MM-dd HH:mm"), entry, stop, targets, notes);
        }

        public static WorkSpace ConnectedWorkSpace()
        {
            var workspace = new WorkSpace();
            // Returns only once the new workspace reports Connected.
            Until(() => workspace.DataManagerState == DataManagerState.Connected);
            return workspace;
        }

        /// <summary>
        /// Lets the windows' timers tick while waiting.
        /// </summary>
        public static void Until(Func<bool> condition, int seconds = 15)
        {
            // The deadline is checked only between polls, and a failed check ends the test with
            // "timed out"; each poll pumps messages and then sleeps 20 ms.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
