/*
 * Drives one kitchen worker that has a puppet, an inventory, a role and at most one current job;
 * each update advances the puppet and then that job. Jobs are found by scanning JobController.Jobs
 * for a free, ready job with a matching role. The scan runs at Init and whenever a job is created
 * or completed on the EventBus. Accepting a job claims it and sets the puppet's walk priority from
 * the job, and that priority is refreshed as each new task starts.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class Employee : MonoBehaviour
    {
        public EmployeePuppet Puppet;
        public ItemInventory Inventory;

        public Job CurrentJob;
        public Role Role;

        public virtual void Init()
        {
            Puppet.Init();

            EventBus.JobCreated += OnJobCreated;
            EventBus.JobCompleted += OnJobCompleted;

            Puppet.SetItemInventory(Inventory);

            LookForJob();
        }
        
        private void OnJobCreated(Job job)
        {
            if(CurrentJob != null)
            {
                return;
            }

            // A job that is unready or has the wrong role still triggers a full scan, which can
            // pick up an older job that has since become ready.
            if(!job.IsFreeAndReady || job.Role != this.Role)
            {
                LookForJob();
            }
            else 
            {
                SetJob(job);
            }
        }

        private void SetJob(Job newJob)
        {
            Debug.Log("Employee accepts job: " + Role);
            // Walking resumes here because finishing a job stops the agent.
            Puppet.WalkingStopped = false;
            CurrentJob = newJob;

            CurrentJob.NewTaskStarted += OnNewTaskStarted;
            CurrentJob.Claim(this);
            Puppet.WalkPrio = CurrentJob.GetPriority();
        }

        private void OnNewTaskStarted(Task task)
        {
            Puppet.WalkPrio = CurrentJob.GetPriority();
        }

        private void OnJobCompleted(Job completedJob)
        {
            if(completedJob == CurrentJob)
            {
                // 99 is the least important avoidance value, so idle employees give way to working
                // ones.
                Puppet.WalkPrio = 99;
                Puppet.WalkingStopped = true;
               CurrentJob = null;
            }

            LookForJob();
        }

        private void LookForJob()
        {
            if(CurrentJob == null)
            {
                foreach(Job job in JobController.Jobs)
                {
                    if(job.IsFreeAndReady && job.Role == this.Role)
                    {
                        SetJob(job);
                        return;
                    }

                }
            }
        }

        public void UpdateEmployee(float dTime)
        {
            Puppet.UpdatePuppet(dTime);
            if(CurrentJob != null)
            {
                CurrentJob.UpdateJob(dTime);
            }

        }
    }
}
