/*
 * A destination task that first waits until its station is free or already reserved by its own
 * top-level job, holding the employee still in the meantime. On the update where the wait ends it
 * reserves the station for that top-level job. It then lets the base walk-and-work logic run.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class WorkStationTask : DestinationTask
    {
        protected WorkStation workstation;
        /// <summary>
        /// Starts true, so the first update that finds the station available counts as a change and
        /// claims it.
        /// </summary>
        private bool waitingForWorkstation =  true;
        public WorkStationTask(Transform aTarget, WorkStation aWorkStation) : base(aTarget)
        {
            workstation = aWorkStation;
        }

        public override void UpdateTask(float dTime)
        {
            CheckWorkstationAvailable();

            if(!waitingForWorkstation)
            {
                base.UpdateTask(dTime);
            }
        }

        public WorkStation GetWorkstation()
        {
            return workstation;
        }

        private void CheckWorkstationAvailable()
        {
            bool oldState = waitingForWorkstation;
            CheckWorkStation(workstation);
            if(waitingForWorkstation)
            {
                WorkStation newStation = WorkStationController.GetSuitableWorkStationFor(job, workstation);
                if(newStation != workstation)
                {
                    Debug.Log(this + " changed workstation!");
                    workstation = newStation;
                    CheckWorkStation(workstation);
                }
            }

            // Set on every update, so the puppet resumes walking as soon as the wait ends.
            currentEmployee.Puppet.WalkingStopped = waitingForWorkstation;

            if(workstation.IsFree && oldState && !waitingForWorkstation)
            {
                workstation.ClaimForJob(job.GetParentJob());
            }

            if(waitingForWorkstation)
            {
                currentEmployee.Puppet.WalkPrio = 99;
            }
        }

        private void CheckWorkStation(WorkStation workStation)
        {
            // A station held by this task's own top-level job counts as available, so several
            // tasks of one chain can use it in turn.
            waitingForWorkstation = !workStation.IsFree && workStation.ActiveJob != job.GetParentJob();
        }

    }
}
