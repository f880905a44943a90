/*
 * A kitchen station with an inventory, a puppet and a spot where employees stand, which one job at
 * a time can reserve. A reservation ends through JobDone, either called directly or when the
 * reserving job completes on the EventBus.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class WorkStation : MonoBehaviour
    {
        public Transform EmployeeTarget;
        public WorkStationPuppet Puppet;
        
        public ItemInventory Inventory;

        public bool IsFree
        {
            get 
            {
                return ActiveJob == null;
            }
        }

        public Job ActiveJob{ get; private set; }


        public void Init()
        {
            Puppet.SetItemInventory(Inventory);
            EventBus.JobCompleted += OnJobCompleted;
        }

        private void OnDestroy()
        {
            EventBus.JobCompleted -= OnJobCompleted;
        }

        public void ClaimForJob(Job aJob)
        {
            // Overwrites any existing claim; WorkStationTask checks IsFree before calling.
            ActiveJob = aJob;
        }

        private void OnJobCompleted(Job job)
        {
            if(ActiveJob != job) 
            {
                return;
            }
            JobDone();
        }

        public void JobDone()
        {
            ActiveJob = null;
        }
    }
}
