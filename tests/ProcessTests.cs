/*
 * Tests that a MissionSheetProcess runs each of its modules on each sheet, either sheet by sheet
 * or module by module as _eachModule chooses, and reports progress to an ITaskProgressReporter. A
 * recording module and reporter log what they receive, so order and progress values can be
 * compared.
 */
using System.Collections.Generic;
using Rentetor.Tools.Reporting;
using UnityEngine;
using Xunit;

namespace Rentetor.ValleLia.Missions.Tests
{
    public class ProcessTests
    {
        /// <summary>
        /// Each Process call logs "module:sheet" into a list set from outside, so several modules
        /// can write into one sequence.
        /// </summary>
        private class RecordingModule : MissionSheetProcessorModule
        {
            public List<string> Log;

            protected override void Process(MissionSheet missionSheet) => Log.Add(name + ":" + missionSheet.name);
        }

        private class RecordingReporter : ITaskProgressReporter
        {
            public readonly List<string> Calls = new List<string>();
            public readonly List<float> Progress = new List<float>();

            public void Start(string taskName, string description) => Calls.Add("start " + taskName);

            public void ReportProgress(string message, float progress)
            {
                Calls.Add(message);
                Progress.Add(progress);
            }

            public void Completed(string message) => Calls.Add(message);
        }

        private static MissionSheetProcess Process(List<string> log, bool eachModule)
        {
            var first = Make.Asset<RecordingModule>("M1");
            var second = Make.Asset<RecordingModule>("M2");
            // Both modules share one log, so the order of their calls is kept.
            first.Log = second.Log = log;
            return Make.Asset<MissionSheetProcess>("Process").SetField("_eachModule", eachModule)
                .SetField("_modules", new List<MissionSheetProcessorModule> { first, second });
        }

        [Fact]
        public void EveryModuleRunsOnEverySheetInTheChosenOrder()
        {
            var sheets = new List<MissionSheet> { Make.Asset<MissionSheet>("S1"), Make.Asset<MissionSheet>("S2") };
            var log = new List<string>();
            var reporter = new RecordingReporter();

            // With _eachModule false, every module runs on a sheet before the next sheet starts.
            Process(log, false).AddAndProcessAll(sheets, reporter);
            Assert.Equal(new[] { "M1:S1", "M2:S1", "M1:S2", "M2:S2" }, log);
            // Two sheets with two modules make four runs; the eight reports rise in steps of 0.25
            // from 0 to 1.
            Assert.Equal(new[] { 0f, 0f, 0.25f, 0.5f, 0.5f, 0.5f, 0.75f, 1f }, reporter.Progress);

            log.Clear();
            // With _eachModule true, one module goes over all sheets before the next module; the
            // reporter may be left out.
            Process(log, true).AddAndProcessAll(sheets);
            Assert.Equal(new[] { "M1:S1", "M1:S2", "M2:S1", "M2:S2" }, log);

            log.Clear();
            reporter = new RecordingReporter();
            Process(log, false).AddAndProcess(sheets[1], reporter);
            Assert.Equal(new[] { "M1:S2", "M2:S2" }, log);
            // For one sheet the reporter gets a start named after the sheet, one "module.Process"
            // message per module and a completion message.
            Assert.Equal(new[] { "start S2", "M1.Process", "M2.Process", "S2 Process Completed" }, reporter.Calls);
            // Each module's message carries the fraction done before it runs: 0 for M1, 0.5 for
            // M2.
            Assert.Equal(new[] { 0f, 0.5f }, reporter.Progress);
        }
    }
}
