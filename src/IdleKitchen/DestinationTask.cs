/*
 * Runs a task that first walks its employee to the target and then works there. Each update either
 * drives an internal MoveTask or, once the employee is within range, calls ProgressTask, which
 * subclasses override to do the actual work.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class DestinationTask : Task
    {
        /// <summary>
        /// Non-null only while a walk is in progress; Move creates it on demand and it is cleared
        /// when that walk completes.
        /// </summary>
        private MoveTask moveTask;

        public DestinationTask(Transform aTarget) : base(aTarget)
        {
        }

        public override void SetEmployee(Employee newEmployee)
        {
            base.SetEmployee(newEmployee);
            // An active walk gets the new employee too, which also re-sends the destination to
            // that employee's puppet.
            if(moveTask != null)
            {
                moveTask.SetEmployee(currentEmployee);
            }
        }

        public override void UpdateTask(float dTime)
        {
            base.UpdateTask(dTime);

            // A walk already under way runs until it completes, even if the employee drifts into
            // range first; work starts on the update after arrival.
            if(moveTask != null || !IsInRange())
            {
                Move(dTime);
            }
            else 
            {
                ProgressTask(dTime);
            }
        }

        protected virtual void ProgressTask(float dTime)
        {
        }

        private void Move(float dTime)
        {
            if(moveTask == null)
            {
                moveTask = new MoveTask(target);
                moveTask.SetEmployee(currentEmployee);
                moveTask.Completed += OnCompletedMove;
            }

            moveTask.UpdateTask(dTime);

            
        }

        private void OnCompletedMove(Task task)
        {
            // Unsubscribe before dropping the reference so the finished MoveTask keeps no handler
            // pointing back at this task.
            moveTask.Completed -= OnCompletedMove;
            moveTask = null;

            // Only logs; if still out of range, the next frame starts a new walk.
            if(!IsInRange())
            {
                Debug.LogError("MoveTask arrieved at destination but this task(" + this + ") is not in range!");
            }
        }
    }
}
