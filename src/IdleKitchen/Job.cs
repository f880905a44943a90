/*
 * Represents one unit of work: an ordered Tasks array, run one task at a time for the employee
 * that claims it. Init picks a random base priority and starts the first task. Each task's
 * Completed event advances the job to the next task, and after the last one the job raises
 * JobCompleted on the EventBus. Claim hands the employee to the current task, and SetTask passes
 * it to each later task before starting it. ParentJob links sub-jobs to a top-level job, which
 * GetParentJob returns.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class Job
    {
        public Task[] Tasks;
        public Job ParentJob = null;
        public Role Role;
        public bool IsFree = true;
        public bool IsReady
        {
            get {
                // The current task's readiness decides whether an employee may take the job, so a
                // WaitTask first keeps the whole job unready.
                return Tasks[currentTaskId].IsReady;
            }
        }
        public bool IsFreeAndReady
        {
            get {
                return IsFree && IsReady;
            }
        }

        public string _debugName;

        private Task currentTask;
        protected Employee currentEmployee;

        private int currentTaskId = 0;
        private int priority = 50;
        private Task[] _tasks;

        public event System.Action<Task> NewTaskStarted;

        public virtual void Init()
        {
            // Random.Range with ints excludes the upper bound, so the priority is 20 to 79.
            priority = Random.Range(20, 80);

            _tasks = new Task[Tasks.Length];
            for(int i = 0; i < Tasks.Length; i++)
            {
                _tasks[i] = Tasks[i];
            }

            // Tasks must be filled before Init. The first task starts at once, before any employee
            // has claimed the job.
            SetTask(Tasks[currentTaskId]);
        }

        public int GetPriority()
        {
            // 99, the least important avoidance value, marks a job with no task or with a task
            // that is not yet ready.
            if(currentTask == null || !currentTask.IsReady)
            {
                return 99;
            }
            // Later tasks get a slightly lower, more important number: priority 50 at task index 2
            // gives 48.
            return priority - currentTaskId;
        }

        public virtual void UpdateJob(float dTime)
        {
            if(currentTask == null)
            {
                return;
            }
            currentTask.UpdateTask(dTime);
        }

        public Job GetParentJob()
        {
            if(ParentJob != null)
            {
                // Walks up to the topmost ancestor; a job without a parent returns itself.
                return ParentJob.GetParentJob();
            }

            return this;
        }

        public virtual void Claim(Employee employee)
        {
            // A second claim is ignored, so the first employee keeps the job.
            if(!IsFree || employee == null)
            {
                return;
            }

            currentEmployee = employee;
            IsFree = false;

            if(currentTask != null)
            {
                currentTask.SetEmployee(currentEmployee);
            }
            
        }

        private void NextTask()
        {
            currentTaskId++;

            if(currentTaskId < Tasks.Length)
            {
                SetTask(Tasks[currentTaskId]);
            }
            else 
            {
                // Clearing the task first unsubscribes from the last task before anyone hears of
                // the completion.
                SetTask(null);
                EventBus.TriggerJobCompleted(this);
            }


        }

        private void SetTask(Task task)
        {
            if(currentTask != null)
            {
                currentTask.Completed -= OnCompleted;
            }

            // currentTask is assigned before the NewTaskStarted event, so a handler that calls
            // GetPriority sees the new task.
            currentTask = task;

            if(currentTask != null)
            {
                currentTask.SetEmployee(currentEmployee);
                currentTask.Completed += OnCompleted;
                TriggerNewTaskStarted(currentTask);
                currentTask.StartTask(this);
            }
            
        }

        private void OnCompleted(Task task)
        {
            NextTask();
        }

        private void TriggerNewTaskStarted(Task newTask)
        {
            if(NewTaskStarted != null)
            {
                NewTaskStarted(newTask);
            }
        }
    }

}
