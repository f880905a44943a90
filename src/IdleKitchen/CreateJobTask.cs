/*
 * A Task that only passes its target to the base and inherits everything else.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class CreateJobTask : Task
    {
        public CreateJobTask(Transform aTarget) : base(aTarget)
        { }
    }
}
