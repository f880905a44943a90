/*
 * Walks the employee to a target by handing the target to the puppet's NavMeshAgent, and completes
 * once the horizontal distance falls below the tolerance. Each update re-measures the distance,
 * and GetProgress turns it into a fraction of the starting distance.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class MoveTask : Task
    {
        private float startDistance;
        private float currentDistance;

        public MoveTask(Transform aTarget) : base(aTarget)
        {
        }

        public override void UpdateTask(float dTime)
        {
            CheckDistance();
        }
        
        public override void SetEmployee(Employee newEmployee)
        {
            // A null employee is ignored, so the distances and the puppet stay untouched until a
            // real employee is set.
            if(newEmployee == null)
            {
                return;
            }

            base.SetEmployee(newEmployee);
            // Assigning an employee restarts progress from the current distance and re-sends the
            // destination.
            startDistance = currentDistance = GetDistance();
            currentEmployee.Puppet.SetTarget(target);
        }

        private void CheckDistance()
        {
            currentDistance = GetDistance();
            if(IsInRange())
            {
                Complete();   
            }
            else
            {
                Debug.DrawLine(target.position, target.position + Vector3.up, Color.red);
            }
        }

        /// <summary>
        /// Example: a start distance of 10 and a current distance of 4 give a progress of 0.6.
        /// </summary>
        public override float GetProgress()
        {
            // currentDistance is taken at each update; an employee that starts at the target is done.
            return startDistance > 0f ? Mathf.Clamp01(1f - currentDistance / startDistance) : 1f;
        }
    }
}
