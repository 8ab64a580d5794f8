/*
 * Runs a simulation for a project on a background worker. Start validates the inputs, optionally
 * recomputes TDZ for every enabled source and reference point pair, then loops over the enabled
 * emission components. For each component it creates a SimulationResult, fills it through
 * Simulate, and then ends and exports it. Failures are reported by setting e.Result, and
 * cancellation by setting e.Cancel. Subclasses supply CreateResult and may override Simulate.
 * Project must be set before Start.
 */
#region using
using System;
using System.Collections;
using System.ComponentModel;

using GALMEZA.Library;
using GALMEZA.Symos97.Common;
#endregion

namespace GALMEZA.Symos97.Base
{
    public abstract class SimulationEngine_Base
    {
        private String m_Name = String.Empty;
        private String m_Description = String.Empty;
        /// <summary>
        /// Null until the Project setter is called; Start and every check read it.
        /// </summary>
        private Project m_Project;
        /// <summary>
        /// Defaults to true, so each Start recomputes TDZ unless a caller turns it off.
        /// </summary>
        private bool m_IsRecalculateTDZ = true;
        /// <summary>
        /// Set by PresimulationCheck and read through StartedAsFULL.
        /// </summary>
        private bool m_StartedAsFULL;

        protected SimulationEngine_Base(String name, String description)
        {
            m_Name = name;
            m_Description = description;
        }

        /// <summary>
        /// Subclasses create the empty result object for one reference point.
        /// </summary>
        protected abstract Result CreateResult(ReferencePoint referencePoint, SimulationResult simulationResult);

        /// <summary>
        /// The base version only creates an empty result for each enabled reference point.
        /// </summary>
        protected virtual void Simulate(SimulationResult simulationResult, DoWorkEventArgs e)
        {
            CreateResultColl(simulationResult, e);
        }

        /// <summary>
        /// Each failing check assigns e.Result, so later failures replace earlier ones and the last
        /// is reported. The method returns true only if no check assigned anything.
        /// </summary>
        protected virtual Boolean PresimulationCheck(DoWorkEventArgs e)
        {
            EmissionComponentColl enabledEmissionComponentColl = Project.EmissionComponentColl.GetEnabledItems();
            if (enabledEmissionComponentColl.Count == 0)
            {
                e.Result = new Exception("Není k dispozici ani jedna veličina, pro kterou má výpočet proběhnout.");
            }
            foreach (EmissionComponent emissionComponent in enabledEmissionComponentColl)
            {
                RecalculateWindRoseException exception
                    = RecalculateWindRose.GetRecalculateWindRoseException(emissionComponent.WindRose, emissionComponent.WindRoseStep);
                if (exception != null)
                {
                    e.Result = exception;
                    break;
                }
            }
            Int32 pgMissing = 0;
            foreach (DictionaryEntry entry in Project.PollutionSourceWithComponentColl)
            {
                PollutionSourceWithComponentDust pswcd = entry.Value as PollutionSourceWithComponentDust;
                // Counts enabled source and dust-component pairs that have no dust group.
                if ((pswcd != null) && (pswcd.PollutionSource.Enabled) && (pswcd.EmissionComponentDust.Enabled) && (pswcd.DustGroup == null))
                {
                    pgMissing++;
                }
            }
            if (pgMissing > 0)
            {
                e.Result = new Exception(String.Format("Pro kombinaci Zdroj a škodliviny nejsou zadány parametry prachu. Počet chybějících údajů: {0}", pgMissing));
            }
            // Without full permission, at most 10 enabled reference points and 5 enabled sources
            // are accepted; each loop stops at the first item over the limit.
            m_StartedAsFULL = LicenceManager.IsPermission(LicenceManager.ProcessTypeEnum.SimulationProcessFull, true);
            if (!m_StartedAsFULL)
            {
                Int32 itemLimitedCount = 0;
                foreach (ReferencePoint referencePoint in m_Project.ReferencePointColl)
                {
                    if (referencePoint.Enabled)
                    {
                        if (++itemLimitedCount > 10)
                        {
                            LicenceException tryShover = new LicenceException(String.Format("Překročen počet referenčních bodů povolených ve zkušební verzi ({0}).", 10));
                            e.Result = tryShover;
                            break;
                        }
                    }
                }
                itemLimitedCount = 0;
                foreach (PollutionSource pollutionSource in m_Project.PollutionSourceColl)
                {
                    if (pollutionSource.Enabled)
                    {
                        if (++itemLimitedCount > 5)
                        {
                            LicenceException tryShover = new LicenceException(String.Format("Překročen počet zdrojů znečištění povolených ve zkušební verzi ({0}).", 5));
                            e.Result = tryShover;
                            break;
                        }
                    }
                }
            }

            return (e.Result == null);
        }

        protected bool StartedAsFULL
        {
            get { return m_StartedAsFULL; }
        }

        public virtual void Start(DoWorkEventArgs e)
        {
            // One identifier is shared by every SimulationResult in this run.
            String resultRunGuid = Guid.NewGuid().ToString();
            EmissionComponentColl emissionComponentColl = Project.EmissionComponentColl.GetEnabledItems();
            if (!PresimulationCheck(e))
            {
                return;
            }
            if (m_IsRecalculateTDZ)
            {
                RecalculateTDZ();
                if (Project.BackgroudWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            }
            foreach (EmissionComponent emissionComponent in emissionComponentColl)
            {
                emissionComponent.WindRose.StabilityClassColl.SetSymos97Index();
                SimulationResult simulationResult
                    = new SimulationResult(emissionComponent, Project.SimulationParameters.Clone() as SimulationParameters, resultRunGuid, m_Name, m_Project.Id);
                simulationResult.SimulationStart();
                Simulate(simulationResult, e);
                // On cancellation the method returns before SimulationEnd and Export, so the
                // current component is not exported and later components do not run.
                if (Project.BackgroudWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                simulationResult.SimulationEnd();
                simulationResult.Export(m_Project);
            }
        }

        public String Name
        {
            get
            {
                return m_Name;
            }
        }

        public String Description
        {
            get
            {
                return m_Description;
            }
        }

        public Project Project
        {
            get
            {
                return m_Project;
            }
            set
            {
                m_Project = value;
            }
        }

        public override string ToString()
        {
            return m_Name;
        }

        public bool IsRecalculateTDZ
        {
            get
            {
                return m_IsRecalculateTDZ;
            }
            set
            {
                m_IsRecalculateTDZ = value;
            }
        }

        private void CreateResultColl(SimulationResult simulationResult, DoWorkEventArgs e)
        {
            // The progress range is the number of all reference points, including disabled ones,
            // because the counter advances for each.
            Project.BackgroudWorker.ReportProgress(0, new WorkerState(0, Project.ReferencePointColl.Count, "Inicializace objektů pro uložení výsledků..."));
            Int32 counter = 0;
            foreach (ReferencePoint referencePoint in Project.ReferencePointColl)
            {
                Project.BackgroudWorker.ReportProgress(++counter);
                if (Project.BackgroudWorker.CancellationPending)
                {
                    // Returns quietly; Start sees the pending cancellation after Simulate and sets
                    // e.Cancel.
                    return;
                }
                if (referencePoint.Enabled)
                {
                    simulationResult.Add(CreateResult(referencePoint, simulationResult));
                }
            }
        }

        /// <summary>
        /// Calculates TDZ for all emission locations and for all reference points.
        /// </summary>
        private void RecalculateTDZ()
        {
            // Reports three setup steps, then one step per enabled source.
            Project.BackgroudWorker.ReportProgress(1, new WorkerState(0, 3, "Inicializace objektů"));
            ReferencePointColl referencePointColl = Project.ReferencePointColl.GetEnabledItems();
            Project.BackgroudWorker.ReportProgress(2);
            PollutionSourceColl pollutionSourceColl = Project.PollutionSourceColl.GetEnabledItems();
            Project.BackgroudWorker.ReportProgress(3);
            Int32 counter = 0;
            Int32 count = pollutionSourceColl.Count;
            Project.BackgroudWorker.ReportProgress(1, new WorkerState(0, count, "Přepočet TDZ"));

            // Calls GetTDZ once for every enabled source and reference point pair; 5 sources and
            // 10 points give 50 calls.
            foreach (PollutionSource pollutionSource in pollutionSourceColl)
            {
                ++counter;
                Project.BackgroudWorker.ReportProgress(counter);
                foreach (ReferencePoint referencePoint in referencePointColl)
                {
                    if (Project.BackgroudWorker.CancellationPending)
                    {
                        return;
                    }
                    referencePoint.TDZColl.GetTDZ(pollutionSource, Project.HypsographyBaseColl, Project.SimulationParameters.SegmentStep, true);
                }
            }
        }

    }
}
