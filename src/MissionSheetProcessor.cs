/*
 * Batch processing applies pluggable modules to mission sheet assets. Each module subclass
 * implements Process, and Compute is the internal entry point. MissionSheetProcess keeps a
 * registry of sheets and an ordered module list. The AddAndProcess methods first register the
 * given sheets, then run the modules on those sheets only, and then mark the asset dirty.
 * _eachModule picks the loop order, either each mission through all modules or each module across
 * all missions, with progress sent to an optional reporter.
 */
using Rentetor.Tools.Reporting;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    public abstract class MissionSheetProcessorModule : RentetorScriptableObject
    {
        protected abstract void Process(MissionSheet missionSheet);
        internal void Compute(MissionSheet missionSheet) => Process(missionSheet);
    }

    [CreateAssetMenu(fileName = "MissionSheetProcess", menuName = "ValleLia/Missions/Processor/MissionSheetProcess")]
    public class MissionSheetProcess : RentetorScriptableObject
    {
        [SerializeField]
        private List<MissionSheet> _sheets;
        [SerializeField]
        private List<MissionSheetProcessorModule> _modules;

        /// <summary>
        /// True runs module by module across all missions, and false runs mission by mission
        /// through all modules.
        /// </summary>
        [SerializeField]
        private bool _eachModule = false;

        public void AddAndProcessAll(List<MissionSheet> missions, ITaskProgressReporter reporter = null)
        {
            _sheets.AddRangeNotNullNoDuplicate(missions);
            ProcessAll(missions, reporter);
            // Marks this asset dirty after the registry changed.
            this.RentetorSetDirty();
        }

        public void AddAndProcess(MissionSheet mission, ITaskProgressReporter reporter = null)
        {
            _sheets.AddNotNullNoDuplicate(mission);
            Process(mission, reporter);
            this.RentetorSetDirty();
        }

        private void ProcessAll(List<MissionSheet> missions, ITaskProgressReporter reporter = null)
        {
            if (_eachModule)
            {
                ProcessByModule(missions, reporter);
                return;
            }

            ProcessByMission(missions, reporter);
        }

        /// <summary>
        /// Each mission is one sub-task out of count, and the same subReporter value is reused
        /// through ref on every iteration.
        /// </summary>
        private void ProcessByMission(List<MissionSheet> missions, ITaskProgressReporter reporter = null)
        {
            var count = missions.Count();
            SubTaskProgressReporter subReporter = default;
            foreach (var mission in missions)
                using (reporter.PoolSubTask(count, ref subReporter))
                    Process(mission, subReporter);
        }

        /// <summary>
        /// Progress is reported before each module runs, so 4 modules report 0, 0.25, 0.5 and 0.75,
        /// and Completed marks the end.
        /// </summary>
        private void Process(MissionSheet mission, ITaskProgressReporter reporter = null)
        {
            var subCount = _modules.Count();
            reporter?.Start(mission.UniqueId, "Process");
            for (int i = 0; i < subCount; i++)
            {
                var module = _modules[i];
                reporter?.ReportProgress(module.name + ".Process", (float)i / subCount);
                Process(mission, module);
            }
            reporter?.Completed(mission.UniqueId + " Process Completed");
        }

        /// <summary>
        /// Module 0 finishes every mission before module 1 starts, with one sub-task per module.
        /// </summary>
        private void ProcessByModule(List<MissionSheet> missions, ITaskProgressReporter reporter = null)
        {
            var subCount = _modules.Count();
            SubTaskProgressReporter subReporter = default;
            for (int i = 0; i < subCount; i++)
                using (reporter.PoolSubTask(subCount, ref subReporter))
                    Process(_modules[i], missions, subReporter);
        }

        /// <summary>
        /// Uses the same fraction scheme, with the denominator being the mission count.
        /// </summary>
        private static void Process(MissionSheetProcessorModule module, List<MissionSheet> missions,ITaskProgressReporter reporter = null)
        {
            var count = missions.Count();
            reporter?.Start(module.name, "Process");
            for (int i = 0; i < count; i++)
            {
                var mission = missions[i];
                reporter?.ReportProgress(mission.UniqueId + ".Process", (float)i / count);
                Process(mission, module);
            }
            reporter?.Completed(module.name + " Process Completed");
        }

        private static void Process(MissionSheet mission, MissionSheetProcessorModule module)
        {
            module.Compute(mission);
        }

    }
}
