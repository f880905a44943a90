/*
 * Tracks the other employees this one is touching and, every two seconds while any contact lasts,
 * adjusts NavMeshAgent avoidance priorities so that one of two equal agents gives way. Contacts
 * are added on collision enter and removed on exit. Each round first resets this employee's value
 * to its job's priority. Then, for each contact with an equal value, it breaks the tie by whether
 * each has a job, by their job priorities, or by their speeds.
 */
using UnityEngine;
using System.Collections.Generic;

namespace IdleKitchen
{
    public class EmployeeCollisionResolver : MonoBehaviour
    {
        public Employee Employee;
        /// <summary>
        /// Holds each touching resolver at most once, because of the Contains checks on enter and
        /// exit.
        /// </summary>
        public List<EmployeeCollisionResolver> resolverList = new List<EmployeeCollisionResolver>();

        /// <summary>
        /// Counts down from interval; starting at zero makes a new contact resolve on the first
        /// Update that sees it.
        /// </summary>
        private float timer = 0f;
        private float interval = 2f;

        private void OnCollisionEnter(Collision other)
        {
            EmployeeCollisionResolver eR = other.collider.GetComponent<EmployeeCollisionResolver>();
            if(eR == null)
            {
                return;
            }

            if(!resolverList.Contains(eR))
            {
                resolverList.Add(eR);
            }
        }

        private void OnCollisionExit(Collision other)
        {
            EmployeeCollisionResolver eR = other.collider.GetComponent<EmployeeCollisionResolver>();
            if(eR == null)
            {
                return;
            }

            if(resolverList.Contains(eR))
            {
                resolverList.Remove(eR);
            }
        }

        private void Update()
        {
            if(resolverList.Count == 0)
            {
                return;
            }

            timer -= Time.deltaTime;
            if(timer <= 0f)
            {
                timer = interval;
                //Set my walk prio to my Job prio first(override colliders)
                if(Employee.CurrentJob != null)
                {
                    Employee.Puppet.WalkPrio = Employee.CurrentJob.GetPriority();
                }

                ResolveCollisions();
            }
        }

        /// <summary>
        /// Each resolver of a touching pair runs this on its own timer, so both sides may adjust
        /// the same pair. In Unity a lower avoidance number is more important, so decrementing a
        /// value gives that agent precedence.
        /// </summary>
        private void ResolveCollisions()
        {
            foreach(EmployeeCollisionResolver eR in resolverList)
            {
                //Only resolve if we have the same prio
                if(eR.Employee.Puppet.WalkPrio != Employee.Puppet.WalkPrio)
                {
                    continue;
                }

                if(Employee.CurrentJob != null && eR.Employee.CurrentJob == null)
                {
                    // This employee has a job and the other has none: for example, both at 50,
                    // this one drops to 49 and the other gives way.
                    Employee.Puppet.WalkPrio -= 1;
                } 
                else if(Employee.CurrentJob == null && eR.Employee.CurrentJob != null)
                {
                    eR.Employee.Puppet.WalkPrio -= 1;
                }
                else if(Employee.CurrentJob != null && eR.Employee.CurrentJob != null && Employee.CurrentJob.GetPriority() != eR.Employee.CurrentJob.GetPriority())
                {
                    eR.Employee.Puppet.WalkPrio = eR.Employee.CurrentJob.GetPriority();
                    Employee.Puppet.WalkPrio = Employee.CurrentJob.GetPriority();
                }
                else if(Employee.Puppet.NavMeshAgent.velocity.sqrMagnitude < eR.Employee.Puppet.NavMeshAgent.velocity.sqrMagnitude)
                {
                    Employee.Puppet.WalkPrio -= 1;
                }
                else
                {
                    eR.Employee.Puppet.WalkPrio -= 1;
                }
            }
        }
    }
}
