/*
 * Static events that announce job creation and completion. Each trigger method forwards the job
 * only when it is non-null and at least one handler is subscribed.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class EventBus
    {
        public static event System.Action<Job> JobCreated;
        public static void TriggerJobCreated(Job job)
        {
            Debug.Log("TriggerJobCreated:" + job.Role + ", Ready:" + job.IsFreeAndReady);
            if (JobCreated != null && job != null)
            {
                JobCreated(job);
            }
        }

        /// <summary>
        /// Handlers from Employee, JobController and WorkStation run in the order they subscribed.
        /// </summary>
        public static event System.Action<Job> JobCompleted;
        public static void TriggerJobCompleted(Job job)
        {
            if(JobCompleted != null && job != null)
            {
                JobCompleted(job);
            }
        }
    }
}
