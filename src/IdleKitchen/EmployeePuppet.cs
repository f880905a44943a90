/*
 * Moves and presents an employee in the scene through a NavMeshAgent and a separate Target
 * transform that copies whatever pose it is sent. SetTarget copies the new position and rotation
 * into Target and sends the agent there. UpdatePuppet only turns the body toward Target's
 * rotation, at RotationSpeed degrees per second of dTime. WalkPrio and WalkingStopped pass
 * straight through to the agent's avoidancePriority and isStopped. Items added to a subscribed
 * inventory are parented onto the puppet and raised above it.
 */
using UnityEngine;
using UnityEngine.AI;

namespace IdleKitchen
{
    public class EmployeePuppet : MonoBehaviour
    {
        public Transform Target;
        public NavMeshAgent NavMeshAgent;
        public float MoveSpeed;
        public float RotationSpeed;

        /// <summary>
        /// Unity accepts 0 to 99 here, and lower numbers are more important during avoidance.
        /// </summary>
        public int WalkPrio {
            get {
                return NavMeshAgent.avoidancePriority;
            }
            set {
                NavMeshAgent.avoidancePriority = value;
            }
        }

        public bool WalkingStopped
        {
            get{
                return NavMeshAgent.isStopped;
            }
            set {
                NavMeshAgent.isStopped = value;
            }
        }

        public void Init()
        {
            // A Target assigned in the inspector is only renamed. Otherwise a new scene object is
            // made at the puppet's current pose, so it does not rotate until the first SetTarget.
            string targetName = "Target" + gameObject.name;
            if(Target != null)
            {
                Target.gameObject.name = targetName;
            }
            else 
            {
                Target = new GameObject(targetName).transform;
                Target.position = transform.position;
                Target.rotation = transform.rotation;
            }
        }

        public void SetTarget(Transform newTarget)
        {
            // Copies values rather than keeping newTarget, so later moves of newTarget do not
            // shift the destination.
            Target.position = newTarget.position;
            Target.rotation = newTarget.rotation;

            NavMeshAgent.SetDestination(Target.position);
        }

        public void SetItemInventory(IItemInventory inventory)
        {
            inventory.ItemAdded += OnInventoryItemAdded;
            inventory.ItemsCleared += OnInventoryItemsCleared;
        }

        public void UpdatePuppet(float dTime)
        {
            Rotate(dTime);
        }

        private void Move(float dTime)
        {
            Vector3 dDir = Target.position - transform.position;
            float dMove = MoveSpeed * dTime;
            if(dDir.magnitude < 0.01f) 
            {
                return;
            }

            if (dDir.magnitude < dMove)
            {
                transform.position = Target.position;
            }
            else 
            {
                transform.position += dDir.normalized * dMove;
            }
            
        }

        private void Rotate(float dTime)
        {
            float dRot = RotationSpeed * dTime;
            // Example: RotationSpeed 180 and dTime 0.02 allow a turn of at most 3.6 degrees this
            // frame, without overshooting Target's rotation.
            Quaternion newRot = Quaternion.RotateTowards(transform.rotation, Target.rotation, dRot);
            transform.rotation = newRot;
        }

        #region Inventory

        private void OnInventoryItemsCleared()
        {

        }

        private void OnInventoryItemAdded(Item item)
        {
            SetItem(item);
        }

        public void SetItem(Item newItem)
        {
            // Null items are ignored.
            if(newItem == null)
            {
                return;
            }

            // Passing false for worldPositionStays makes the offset local to the puppet, so the
            // item sits 2 units above the puppet's pivot and follows it.
            newItem.transform.SetParent(transform, false);
            newItem.transform.localPosition = new Vector3(0, 2, 0);
        } 

        #endregion
    }



}
