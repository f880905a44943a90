// Stand-in for the Unity engine (UnityEngine.AI.NavMeshAgent): no nav mesh; an agent walks straight to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        int priority = 50;
        [System.NonSerialized] bool hasDestination;
        [System.NonSerialized] Vector3 target;
        [System.NonSerialized] Vector3 currentVelocity;

        /// <summary>Kept within 0..99; lower values take precedence.</summary>
        public int avoidancePriority
        {
            get { return priority; }
            set { priority = Mathf.Clamp(value, 0, 99); }
        }

        public Vector3 velocity => currentVelocity;

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasDestination = true;
            return true;
        }

        /// <summary>Called by EngineLoop once a frame: each enabled agent not stopped moves speed * dt toward its destination.</summary>
        internal static void StepAll(float dt)
        {
            foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>())
            {
                if (!agent.enabled)
                {
                    continue;
                }
                agent.currentVelocity = Vector3.zero;
                if (!agent.hasDestination || agent.isStopped || dt <= 0f)
                {
                    continue;
                }
                Vector3 from = agent.transform.position;
                Vector3 to = Vector3.MoveTowards(from, agent.target, agent.speed * dt);
                agent.transform.position = to;
                agent.currentVelocity = (to - from) / dt;
            }
        }
    }
}
