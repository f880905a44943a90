/*
 * Base for all job steps. A task has a target transform, the employee and job it runs for, and a
 * Completed event that its job listens to. Subclasses override UpdateTask, Complete or IsReady,
 * and the range check compares positions on the horizontal plane only.
 */
using System;
using UnityEngine;

namespace IdleKitchen
{
    public class Task
    {
        public virtual bool IsReady
        {
            get { return true; }
        }

        protected Employee currentEmployee;
        protected Transform target;
        protected Job job;
        /// <summary>
        /// The range test is strict: a distance of exactly 0.1 is still out of range.
        /// </summary>
        protected float distanceTolerance = 0.1f;

        public event System.Action<Task> Completed;

        public Task(Transform aTarget)
        {
            target = aTarget;
        }

        /// <summary>
        /// The job is stored here, so GetParentJob calls in workstation tasks only work once the
        /// task has started.
        /// </summary>
        public virtual void StartTask(Job aJob)
        {
            job = aJob;
        }

        public virtual void UpdateTask(float dTime)
        {
        }

        public virtual float GetProgress()
        {
            return 0f;
        }

        public virtual void Complete()
        {
            TriggerCompleted();
        }

        public virtual void SetEmployee(Employee newEmployee)
        {
            currentEmployee = newEmployee;
        }

        protected bool IsInRange()
        {
            return GetDistance() < distanceTolerance;
        }

        protected float GetDistance()
        {
            Vector3 targetPosition = target.position;
            // Flattening the target to the employee's height ignores vertical offset: a target 1
            // unit straight above the employee counts as distance 0.
            targetPosition.y = currentEmployee.transform.position.y;
            return Vector3.Distance(currentEmployee.transform.position, targetPosition);
        }

        protected void TriggerCompleted()
        {
            if(Completed != null)
            {
                Completed(this);
            }
        }
        
    }
}
