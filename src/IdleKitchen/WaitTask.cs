using System;
using UnityEngine;
using System.Collections.Generic;

namespace IdleKitchen
{

    /// <summary>
    /// Task that completes when every registered task has completed; until then it is not ready,
    /// which blocks its job from being taken.
    /// </summary>
    public class WaitTask : Task
    {
        public override bool IsReady
        {
            get { return tasks.Count == 0; }
        }

        private List<Task> tasks = new List<Task>();

        public WaitTask(Transform aTarget) : base(aTarget)
        {
        }

        public void WaitFor(Task aTask)
        {
            if(!tasks.Contains(aTask))
            {
                tasks.Add(aTask);
                aTask.Completed += OnTaskCompleted;
            }
        }

        private void OnTaskCompleted(Task task)
        {
            if(tasks.Contains(task))
            {
                tasks.Remove(task);
            }

            // Completes whenever the list is empty afterwards, so a task that completes again
            // after the last removal triggers Complete again.
            if(tasks.Count == 0)
            {
                Complete();
            }
        }
        
        
    }
}
