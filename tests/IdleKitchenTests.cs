/*
 * Checks the idle kitchen game in two ways. End-to-end tests play the "idlekitchen" scene in a
 * host process and match its printed log, its screen listings and its `where` positions. Rule
 * tests in the "Engine" collection build components in-process and drive them through EngineLoop
 * frames and direct calls. Each rule test begins with Reset, because the controllers and the event
 * bus keep static lists and handlers that would otherwise carry over from one test to the next.
 */
using System.Text.RegularExpressions;
using IdleKitchen;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The idlekitchen jobs, played through host/.</summary>
    public class IdleKitchenTests
    {
        /// <summary>
        /// Each call starts a new process with a fresh data path, so end-to-end tests share no game
        /// state.
        /// </summary>
        static string Play(string commands)
        {
            return HostRun.Play("idlekitchen", commands);
        }

        /// <summary>
        /// The text is escaped so parentheses and dots match literally; the count is of
        /// non-overlapping occurrences.
        /// </summary>
        static int Count(string output, string text)
        {
            return Regex.Matches(output, Regex.Escape(text)).Count;
        }

        [Fact]
        public void K1_Start_staff_take_the_first_jobs_of_their_role()
        {
            string output = Play("frames 2;screen");
            // Two trainee jobs are taken at start, while the chef job is announced but not yet
            // ready to take.
            Assert.Equal(2, Count(output, "Employee accepts job: TraineeRole (Trainee)"));
            Assert.DoesNotContain("accepts job: ChefRole", output);
            Assert.Contains("TriggerJobCreated:ChefRole (Chef), Ready:False", output);
            // The screen listing prints one entry per line in order, so a multi-line Contains
            // checks both the order and that the entries are adjacent.
            Assert.Contains("gui SaladTask\ngui TomatoTask\ngui ComplexSaladTask", output);
            Assert.Contains("text Full: Full\ntext Empty: Empty\nbutton Add", output);
        }

        [Fact]
        public void K2_Items_travel_to_the_chef_and_the_plate_to_the_final_station()
        {
            string output = Play("frames 180;where Employee0;where Salad(Clone);frames 1200;where TomatoSaladPlate(Clone);screen");
            // Where returns one entry per `where` command; [0][0] is the world position from the
            // first answer.
            Vector3 trainee = HostRun.Where(output, "Employee0")[0][0], salad = HostRun.Where(output, "Salad(Clone)")[0][0];
            // After 180 frames the salad shares the trainee's x and sits at height 2.
            Assert.Equal(trainee.x, salad.x);
            Assert.Equal(2f, salad.y);
            Assert.Contains("Employee accepts job: ChefRole (Chef)", output);
            Assert.Contains("TomatoSaladPlate(Clone) at (8.00, 1.00, 0.00)", output);
            Assert.True(Count(output, "TriggerJobCreated:") > 3, "a finished job is replaced");
        }

        [Fact]
        public void K3_Hiring_fills_the_staff_places_until_all_are_used()
        {
            string output = Play("frames 1;click CreateComplexJob;click AddCook;click AddTrainee;click AddTrainee;frames 1000;where Employee3");
            // The second AddTrainee echo is followed straight by the next command's echo, so that
            // click hired nobody.
            Assert.Contains("> click AddTrainee\nEmployee accepts job: TraineeRole (Trainee)\n> click AddTrainee\n> frames", output);
            Assert.Equal(2, Count(output, "accepts job: ChefRole"));
            Assert.DoesNotContain("Employee3 at (2.00, 0.00, -3.00)", output);
        }

        [Fact]
        public void K4_Job_buttons_add_jobs_and_LogNow_lists_them()
        {
            string output = Play("frames 1;click CreateSimpleJob;click CreateComplexJob;click LogNow;frames 1;screen");
            // One simple and one complex click bring the list to 7 jobs: 4 not free-and-ready and
            // 3 free, ready trainee jobs.
            Assert.Contains("JobController.Jobs: 7", output);
            Assert.Equal(4, Count(output, "Job.freeAndReady: False"));
            Assert.Equal(3, Count(output, "Job.freeAndReady: True job.Role: TraineeRole"));
            Assert.Contains("gui SimpleTask", output);
        }

        [Fact]
        public void K5_Add_button_places_a_group_and_unlocks_the_next_slot()
        {
            string output = Play("frames 1;click Add;frames 1;screen;where PrepGroup(Clone);click Add;frames 1;screen");
            // After one Add, two slots read Full and the next reads Empty; the second screen shows
            // three Full, so the two screens give 2 + 3 = 5 matches.
            Assert.Contains("text Full: Full\ntext Full: Full\ntext Empty: Empty", output);
            Assert.Contains("PrepGroup(Clone) at (0.00, 0.00, 4.00)", output);
            Assert.Equal(5, Count(output, "text Full: Full"));
        }

        [Fact]
        public void K6_Dragging_moves_the_camera_along_the_kitchen()
        {
            string drag = "frames 2;move 0 540 1000;frames 120;where MainCamera;";
            // Each drag holds pointer 0 and moves it from y 540 to 1000 over 120 frames. The first
            // drag moves the camera from z -8 to 2. After a second finger touches and lifts, the
            // same drag moves it on from 2 to 12.
            string output = Play("frames 2;where MainCamera;down 0 540 900;" + drag
                + "up 0;frames 1;down 0 540 900;down 1 600 900;frames 2;up 1;" + drag);
            Assert.Contains("MainCamera at (0.00, 8.00, -8.00)", output);
            Assert.Contains("MainCamera at (0.00, 8.00, 2.00)", output);
            // A second finger that is lifted again leaves the first one panning.
            Assert.Contains("MainCamera at (0.00, 8.00, 12.00)", output);
        }

        [Fact]
        public void K7_Recipes_join_the_selected_entry_unless_their_category_differs()
        {
            string output = Play("frames 1;click SelectWS0;click AddRecipe0;click AddRecipe2;click AddRecipe1;screen;click RemoveRecipe0;screen");
            Assert.Contains("text Recipe0: Soup\nbutton AddRecipe0\ntext Recipe1: Salad", output);
            // AddRecipe2 leaves no trace in the entry's texts, so only Soup and Salad are held;
            // removing entry 0 shifts Salad up and blanks the second text.
            Assert.Contains("text WS0Recipe0: Soup\ntext WS0Recipe1: Salad\n", output);
            Assert.Contains("text WS0Recipe0: Salad\ntext WS0Recipe1: \n", output);
        }
    }

    /// <summary>Inventories, wait tasks, job priorities, station claims, new groups and the recipe category rule.</summary>
    [Collection("Engine")]
    public class IdleKitchenRuleTests
    {
        /// <summary>
        /// Clears the static engine, job and group lists so every rule test starts from an empty
        /// world.
        /// </summary>
        static void Reset()
        {
            EngineLoop.Reset();
            JobController.Jobs.Clear();
            WorkStationController.StorageGroups.Clear();
            WorkStationController.FinalGroups.Clear();
            WorkStationController.WorkStationGroups.Clear();
            foreach (string name in new[] { "JobCreated", "JobCompleted" })
            {
                // The JobCreated and JobCompleted event fields are private and static, so
                // reflection sets them to null; this drops handlers that earlier tests subscribed.
                typeof(EventBus).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            }
        }

        /// <summary>
        /// Builds an employee with its puppet, nav agent, collision resolver and sphere collider;
        /// Init runs only after the NavMeshAgent is assigned to the puppet.
        /// </summary>
        static Employee Staff(string name)
        {
            GameObject go = new GameObject(name);
            Employee e = go.AddComponent<Employee>();
            e.Puppet = go.AddComponent<EmployeePuppet>();
            e.Puppet.NavMeshAgent = go.AddComponent<NavMeshAgent>();
            e.Puppet.Init();
            go.AddComponent<EmployeeCollisionResolver>().Employee = e;
            go.AddComponent<SphereCollider>();
            return e;
        }

        static Job NewJob(params Task[] tasks)
        {
            // Tasks are assigned before Init, so Init sees the job's full task list.
            Job job = new Job { Tasks = tasks };
            job.Init();
            return job;
        }

        [Fact]
        public void Inventory_takes_stored_first_or_new_items_and_clear_destroys()
        {
            Reset();
            ItemInventory inventory = new GameObject("Inventory").AddComponent<ItemInventory>();
            Item prefab = new GameObject("Salad").AddComponent<Item>();
            int added = 0;
            inventory.ItemAdded += item => added++;
            // Taking from an empty inventory with a prefab returns a new clone, named
            // "Salad(Clone)".
            Item salad = inventory.TakeItem(prefab);
            Assert.Equal("Salad(Clone)", salad.name);
            inventory.AddItem(salad);
            // Adding the same item twice stores it once but raises ItemAdded both times, so added
            // ends at 2.
            inventory.AddItem(salad);
            Assert.Equal(1, inventory.GetItemCount());
            Assert.Equal(2, added);
            // With a stored item present, TakeItem(null) returns that item and empties the
            // inventory.
            Assert.Same(salad, inventory.TakeItem(null));
            Assert.Equal(0, inventory.GetItemCount());
            inventory.AddItem(salad);
            inventory.Clear(true);
            // The destroy requested by Clear(true) takes effect only after a frame runs; the check
            // then uses Unity's overloaded == to test for a destroyed object.
            EngineLoop.RunFrame(0.1f);
            Assert.True(salad == null);
            Assert.Equal(0, inventory.GetItemCount());
        }

        [Fact]
        public void Wait_task_holds_the_job_until_all_complete_then_priority_falls_per_task()
        {
            Reset();
            Task salad = new Task(null), tomato = new Task(null);
            WaitTask wait = new WaitTask(null);
            wait.WaitFor(salad);
            wait.WaitFor(tomato);
            // Waiting on salad twice and completing it twice still leaves tomato pending; a
            // blocked job reports priority 99.
            wait.WaitFor(salad);
            Job chef = NewJob(wait, new Task(null), new Task(null));
            Assert.False(chef.IsFreeAndReady);
            Assert.Equal(99, chef.GetPriority());
            salad.Complete();
            salad.Complete();
            Assert.False(chef.IsReady);
            tomato.Complete();
            Assert.True(chef.IsFreeAndReady);
            int priority = chef.GetPriority();
            // Once the job is ready its priority lies in 19..78, and each completed task lowers it
            // by 1.
            Assert.InRange(priority, 19, 78);
            chef.Tasks[1].Complete();
            Assert.Equal(priority - 1, chef.GetPriority());
            Job done = null;
            EventBus.JobCompleted += job => done = job;
            // Completing the last task raises JobCompleted with the chef job itself.
            chef.Tasks[2].Complete();
            Assert.Same(chef, done);
        }

        [Fact]
        public void Station_is_claimed_for_the_top_job_and_others_wait_until_it_completes()
        {
            Reset();
            GameObject go = new GameObject("Station");
            go.transform.position = new Vector3(3, 0, 0);
            WorkStation station = go.AddComponent<WorkStation>();
            station.Puppet = go.AddComponent<WorkStationPuppet>();
            station.Inventory = go.AddComponent<ItemInventory>();
            station.EmployeeTarget = go.transform;
            station.Init();
            Job top = NewJob(new Task(null));
            // sub is a child of top, so the station gets claimed for top rather than for sub.
            Job sub = new Job { ParentJob = top, Tasks = new Task[] { new DropTask(go.transform, station) } };
            sub.Init();
            Job other = NewJob(new DropTask(go.transform, station));
            Employee trainee = Staff("Trainee"), rival = Staff("Rival");
            sub.Claim(trainee);
            other.Claim(rival);
            sub.UpdateJob(0.1f);
            Assert.Same(top, station.ActiveJob);
            other.UpdateJob(0.1f);
            // The rival's job cannot use the claimed station, so its walk stops and its walk
            // priority becomes 99.
            Assert.True(rival.Puppet.WalkingStopped);
            Assert.Equal(99, rival.Puppet.WalkPrio);
            // Completing the child keeps the claim; only completing top frees the station for
            // other, and on other's next update the rival walks again.
            EventBus.TriggerJobCompleted(sub);
            Assert.Same(top, station.ActiveJob);
            EventBus.TriggerJobCompleted(top);
            other.UpdateJob(0.1f);
            Assert.Same(other, station.ActiveJob);
            Assert.False(rival.Puppet.WalkingStopped);
        }

        [Fact]
        public void K8_Touching_staff_give_way_by_job_then_restore_differing_job_priorities()
        {
            Reset();
            // Both employees are new GameObjects at the origin, so they touch from the first
            // frame. With equal walk priorities, a gives way after two frames by dropping to
            // priority - 1. Once b's job is blocked at 99, a returns to its job's priority.
            Employee a = Staff("A"), b = Staff("B");
            a.CurrentJob = NewJob(new Task(null));
            int priority = a.CurrentJob.GetPriority();
            b.Puppet.WalkPrio = priority;
            EngineLoop.RunFrame(0.1f);
            EngineLoop.RunFrame(0.1f);
            Assert.Equal(priority - 1, a.Puppet.WalkPrio);
            Assert.Equal(priority, b.Puppet.WalkPrio);
            WaitTask blocked = new WaitTask(null);
            blocked.WaitFor(new Task(null));
            b.CurrentJob = NewJob(blocked);
            EngineLoop.RunFrame(2f);
            Assert.Equal(priority, a.Puppet.WalkPrio);
            Assert.Equal(99, b.Puppet.WalkPrio);
        }

        [Fact]
        public void New_group_joins_the_prep_groups_its_stations_work_and_jobs_use_them()
        {
            Reset();
            // Builds the whole scene in-process and runs one frame so Binder and the slots are set
            // up.
            Host.IdleKitchenScene.Build().SetActive(true);
            EngineLoop.RunFrame(1f / 60f);
            WorkStationGroupSlot[] slots = Binder.Instance.WorkStationGroups;
            WorkStationController.AddNewWorkStationGroup(slots[0]);
            Assert.Single(WorkStationController.WorkStationGroups);
            WorkStationController.AddNewWorkStationGroup(slots[1]);
            Assert.Equal(2, WorkStationController.WorkStationGroups.Count);
            // Filling slots 0 and 1 unlocks slot 2.
            Assert.False(slots[2].IsLocked);
            WorkStation fresh = slots[1].WorkStationGroup.GetWorkStation();
            Item item = Object.Instantiate(Binder.Instance.Tomato);
            fresh.Inventory.AddItem(item);
            // Adding an item to a station's inventory reparents it under that station.
            Assert.Same(fresh.transform, item.transform.parent);
            // With a fixed seed the ten complex jobs pick the same stations on every run; at least
            // one drop task must target the new station.
            UnityEngine.Random.InitState(7);
            for (int i = 0; i < 10; i++)
            {
                JobController.CreateComplexJob();
            }
            Assert.Contains(JobController.Jobs, job => job.Tasks[1] is DropTask drop && drop.GetWorkstation() == fresh);
        }

        [Fact]
        public void Recipe_category_comes_from_the_first_recipe_and_resets_when_emptied()
        {
            Reset();
            // The entry, its slot, group and single recipe text are wired by hand, without a
            // scene.
            WSDummyEntry entry = new GameObject("Entry").AddComponent<WSDummyEntry>();
            entry.Slot = new GameObject("Slot").AddComponent<WorkStationGroupSlot>();
            entry.Slot.WorkStationGroup = new GameObject("Group").AddComponent<WorkStationGroup>();
            entry.RecipeTexts = new[] { new GameObject("Text").AddComponent<Text>() };
            Recipe steak = ScriptableObject.CreateInstance<Recipe>(), pudding = ScriptableObject.CreateInstance<Recipe>();
            steak.Category = ScriptableObject.CreateInstance<MainDish>();
            pudding.Category = ScriptableObject.CreateInstance<Dessert>();
            pudding.name = "Pudding";
            entry.AddRecipe(steak);
            entry.AddRecipe(pudding);
            entry.AddRecipe(steak);
            // Pudding's category differs from steak's, and the second steak is a repeat, so only
            // one steak is stored.
            Assert.Equal(new[] { steak }, entry.Slot.WorkStationGroup.Recipes);
            entry.RemoveRecipe(0);
            // Removing the only recipe clears the slot's category, so pudding is accepted next,
            // sets the category and shows its name in the first text.
            Assert.Null(entry.Slot.Category);
            entry.AddRecipe(pudding);
            Assert.Same(pudding.Category, entry.Slot.Category);
            Assert.Equal("Pudding", entry.RecipeTexts[0].text);
        }
    }
}
