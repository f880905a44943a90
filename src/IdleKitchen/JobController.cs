/*
 * Builds and keeps the global list of kitchen jobs that employees take work from. Init subscribes
 * to JobCompleted and fills the list to MinJobCount. Each completion removes that job and, if the
 * list is below MaxJobCount, usually builds a three-job salad chain and rarely a single five-task
 * job. Stations are drawn at random from WorkStationController's storage, work and final groups,
 * so those lists must already be filled. Each new job is initialised, added to Jobs and then
 * announced on the EventBus so that idle employees can take it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IdleKitchen
{
    public class JobController : MonoBehaviour
    {
        /// <summary>
        /// Employees scan this list in order, so earlier jobs are offered first.
        /// </summary>
        public static List<Job> Jobs = new List<Job>();
        public static int MinJobCount = 2;
        public static int MaxJobCount = 2;
        public static int WorkStationCount = 2;

        public static void Init()
        {
            EventBus.JobCompleted += OnJobCompleted;
            // CreateComplexJob adds three jobs at a time, so with MinJobCount 2 a single call
            // leaves three jobs.
            while (Jobs.Count < MinJobCount)
            {
                CreateComplexJob();
            }
        }

        #region Create Jobs

        public static void Update(float dTime)
        {
            
            for(int i = 0; i < Jobs.Count; i++)
            {
                GUI.Box(new Rect(10f, 10f + 20 * i, 100, 20), string.Empty + Jobs[i]._debugName);
            }
        }

        /// <summary>
        /// Stacks one 20-pixel-high box per job from the top left, with job i at y = 10 + 20i.
        /// </summary>
        public static void OnGUI()
        {
            for(int i = 0; i < Jobs.Count; i++)
            {
                GUI.Box(new Rect(10f, 10f + 20 * i, 100, 20), string.Empty + Jobs[i]._debugName);
            }
        }

        private static void OnJobCompleted(Job job)
        {
            // Only the finished job is removed; each sub-job in a chain completes on its own,
            // separately from its parent.
            Jobs.Remove(job);

            // New jobs come only from completions. With MaxJobCount 2 and three jobs listed, the
            // first completion leaves two and adds nothing; the next leaves one and adds a chain
            // of three.
            if(Jobs.Count < MaxJobCount)
            {
                // Random.value lies between 0 and 1, so the simple job is chosen about once in a
                // hundred completions.
                if(Random.value < 0.01f)
                {
                    CreateJob();
                }
                else
                {
                    CreateComplexJob();
                }
            }
        }

        public static void CreateJob()
        {
            // Random.Range with ints excludes the upper bound, so the index is valid; an empty
            // group list makes the indexer throw.
            List<WorkStationGroupSlot> groupSlots = WorkStationController.WorkStationGroups;
            WorkStationGroup group = groupSlots[Random.Range(0, groupSlots.Count)].WorkStationGroup;
            WorkStation workStation = group.GetWorkStation();

            groupSlots = WorkStationController.StorageGroups;
            group = groupSlots[Random.Range(0, groupSlots.Count)].WorkStationGroup;
            WorkStation storageStation = group.GetWorkStation();

            Job newJob = new Job();
            newJob._debugName = "SimpleTask";
            newJob.Role = Binder.Instance.TraineeRole;
            // Five steps: take salad from storage, drop it at a work station, process it into a
            // salad plate, pick the plate up, and drop it at a final station.
            newJob.Tasks = new Task[5];
            // Passing false stops this pickup from releasing the storage station when it empties.
            newJob.Tasks[0] = CreatePickUpTask(storageStation, Binder.Instance.Salad, false);
            DropTask dropTask = CreateDropTask(workStation);
            // Reads the station back from the drop task so the later steps use the same station
            // the drop targets.
            workStation = dropTask.GetWorkstation();
            newJob.Tasks[1] = dropTask;
            newJob.Tasks[2] = CreateProcessTask(workStation, Binder.Instance.SaladPlate);
            newJob.Tasks[3] = CreatePickUpTask(workStation, null);
            newJob.Tasks[4] = CreateFinalDropTask();

            newJob.Init();
            Jobs.Add(newJob);
            EventBus.TriggerJobCreated(newJob);
        }

        public static void CreateComplexJob()
        {

            // The chain: two trainee jobs each fetch an ingredient and drop it at one shared
            // station. A chef job waits for both drops, processes the station's contents into a
            // tomato salad plate, picks it up and delivers it.
            Job newJob1 = new Job();
            newJob1._debugName = "SaladTask";
            newJob1.Role = Binder.Instance.TraineeRole;
            newJob1.Tasks = new Task[2];
            // A null station makes the helper draw a random storage station.
            newJob1.Tasks[0] = CreatePickUpTask(null, Binder.Instance.Salad);
            DropTask dropTask = CreateDropTask(null);
            WorkStation workStationSalad = dropTask.GetWorkstation();
            newJob1.Tasks[1] = dropTask;

            Job newJob2 = new Job();
            newJob2._debugName = "TomatoTask";
            newJob2.Role = Binder.Instance.TraineeRole;
            newJob2.Tasks = new Task[2];
            newJob2.Tasks[0] = CreatePickUpTask(null, Binder.Instance.Tomato);
            // The tomato drop targets the salad drop's station so that both ingredients meet
            // there.
            dropTask = CreateDropTask(workStationSalad);
            workStationSalad = dropTask.GetWorkstation();
            newJob2.Tasks[1] = dropTask;

            

            Job newJob3 = new Job();
            newJob3._debugName = "ComplexSaladTask";
            newJob3.Role = Binder.Instance.ChefRole;
            newJob3.Tasks = new Task[4];
            // The wait task has no target and completes only after both drop tasks have completed.
            WaitTask waitTask = new WaitTask(null);
            waitTask.WaitFor(newJob1.Tasks[1]);
            waitTask.WaitFor(newJob2.Tasks[1]);
            newJob3.Tasks[0] = waitTask;
            newJob3.Tasks[1] = CreateProcessTask(workStationSalad, Binder.Instance.TomatoSaladPlate);
            newJob3.Tasks[2] = CreatePickUpTask(workStationSalad, null);
            newJob3.Tasks[3] = CreateFinalDropTask();
            
            // Parent links make GetParentJob return the chef job for all three jobs, so a station
            // claimed by either drop stays reserved for the whole chain.
            newJob1.ParentJob = newJob3;
            newJob2.ParentJob = newJob3;

            // The sub-jobs are announced first. The chef job is added last and starts unready,
            // because its first task is the wait.
            newJob1.Init();
            Jobs.Add(newJob1);
            EventBus.TriggerJobCreated(newJob1);
            
            newJob2.Init();
            Jobs.Add(newJob2);
            EventBus.TriggerJobCreated(newJob2);

            newJob3.Init();
            Jobs.Add(newJob3);
            Debug.Log("Job3: " + newJob3.Role);
            EventBus.TriggerJobCreated(newJob3);
                
        }

        /// <summary>
        /// freeStation defaults to true, so most pickups release their station once its inventory
        /// is empty.
        /// </summary>
        private static Task CreatePickUpTask(WorkStation workstation, Item item, bool freeStation = true)
        {
            if(workstation == null)
            {
                List<WorkStationGroupSlot> groupSlots = WorkStationController.StorageGroups;
                WorkStationGroup group = groupSlots[Random.Range(0, groupSlots.Count)].WorkStationGroup;
                workstation = group.GetWorkStation();
            }

            return new PickUpTask(workstation, item, freeStation);

        }

        private static DropTask CreateDropTask(WorkStation workstation)
        {
            if(workstation == null)
            {
                List<WorkStationGroupSlot> groupSlots = WorkStationController.WorkStationGroups;
                WorkStationGroup group = groupSlots[Random.Range(0, groupSlots.Count)].WorkStationGroup;
                workstation = group.GetWorkStation();
            }

            return new DropTask(workstation.EmployeeTarget, workstation);
        }
        
        private static DropTask CreateFinalDropTask()
        {
            List<WorkStationGroupSlot> groupSlots = WorkStationController.FinalGroups;
            WorkStationGroup group = groupSlots[Random.Range(0, groupSlots.Count)].WorkStationGroup;
            // Picks a slot directly instead of through GetWorkStation, with the same uniform
            // random choice.
            WorkStation workStation = group.WorkStationSlots[Random.Range(0, group.WorkStationSlots.Length)].WorkStation;
            return new DropTask(workStation.EmployeeTarget, workStation);
        }

        /// <summary>
        /// Reads EmployeeTarget directly, so unlike the other helpers it needs a non-null station.
        /// </summary>
        private static Task CreateProcessTask(WorkStation workstation, Item prefab)
        {
            return new ProcessTask(workstation.EmployeeTarget, workstation, prefab);
        }



        #endregion
    }

}
