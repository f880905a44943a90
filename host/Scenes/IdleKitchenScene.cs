/*
 * Builds the kitchen under an inactive root. One App object carries the framework controllers,
 * IdleKitchenGame and its Binder, which receives the role assets, item prefabs, five staff bodies,
 * the slot marker prefabs and the storage, final and prep slots. Canvas buttons call the game's
 * staff and job methods. A DummyUi lists four recipes and two prep slots with add, select and
 * remove buttons, each found by name through Program's click.
 */
using IdleKitchen;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using WELTENEX;

namespace Host
{
    /// <summary>
    /// The idlekitchen scene: the framework controllers, IdleKitchenGame and its Binder with storage,
    /// final and prep slots (one prep group placed), five staff places, the prefabs and role assets,
    /// the job buttons and the recipe panel.
    /// </summary>
    public static class IdleKitchenScene
    {
        public static GameObject Build()
        {
            GameObject root = SceneKit.Root();
            // All seven components share one object, and each is fetched with GetComponent below.
            GameObject app = SceneKit.Obj("App", root, typeof(App), typeof(AppBinder), typeof(UiController),
                typeof(InputController), typeof(CameraController), typeof(IdleKitchenGame), typeof(Binder));
            AppBinder appBinder = app.GetComponent<AppBinder>();
            app.GetComponent<App>().AppBinder = appBinder;
            appBinder._UiController = app.GetComponent<UiController>();
            appBinder._InputController = app.GetComponent<InputController>();
            appBinder._InputController.Config = ScriptableObject.CreateInstance<InputControllerConfig>();
            IdleKitchenGame game = app.GetComponent<IdleKitchenGame>();
            appBinder._GameController = game;
            Binder binder = app.GetComponent<Binder>();
            binder.CameraTarget = SceneKit.Obj("CameraTarget", root).transform;

            CameraController cameras = appBinder._CameraController = app.GetComponent<CameraController>();
            // The camera is placed at the same (0, 8, -8) that the camera config holds as its
            // PositionOffset.
            cameras.Camera = SceneKit.Obj("MainCamera", root, new Vector3(0, 8, -8), typeof(Camera)).GetComponent<Camera>();
            cameras.Camera.gameObject.tag = "MainCamera";
            IdleKitchenCameraConfig view = ScriptableObject.CreateInstance<IdleKitchenCameraConfig>();
            view.PositionOffset = new Vector3(0, 8, -8);
            cameras.defaultConfig = view;

            binder.TraineeRole = ScriptableObject.CreateInstance<Trainee>();
            binder.TraineeRole.name = "TraineeRole";
            binder.ChefRole = ScriptableObject.CreateInstance<Chef>();
            binder.ChefRole.name = "ChefRole";
            binder.WaiterRole = ScriptableObject.CreateInstance<Waiter>();
            binder.WaiterRole.name = "WaiterRole";
            binder.Salad = SceneKit.Prefab("Salad", typeof(Item)).GetComponent<Item>();
            binder.Tomato = SceneKit.Prefab("Tomato", typeof(Item)).GetComponent<Item>();
            binder.SaladPlate = SceneKit.Prefab("SaladPlate", typeof(Item)).GetComponent<Item>();
            binder.TomatoSaladPlate = SceneKit.Prefab("TomatoSaladPlate", typeof(Item)).GetComponent<Item>();

            // Staff are root objects of their own, so that two of them touching is a contact.
            Role[] roles = { binder.TraineeRole, binder.TraineeRole, binder.ChefRole, null, null };
            // Five bodies: two trainees, one chef and two with no role.
            binder.Employees = new Employee[roles.Length];
            for (int i = 0; i < roles.Length; i++)
            {
                GameObject body = SceneKit.Obj("Employee" + i, null, typeof(NavMeshAgent), typeof(EmployeePuppet),
                    typeof(ItemInventory), typeof(Employee), typeof(EmployeeCollisionResolver), typeof(SphereCollider));
                // Spread along x at -4, -2, 0, 2 and 4, three units in front at z=-3.
                body.transform.position = new Vector3(2 * i - 4, 0, -3);
                Employee employee = binder.Employees[i] = body.GetComponent<Employee>();
                employee.Puppet = body.GetComponent<EmployeePuppet>();
                employee.Puppet.NavMeshAgent = body.GetComponent<NavMeshAgent>();
                employee.Puppet.RotationSpeed = 360;
                employee.Inventory = body.GetComponent<ItemInventory>();
                employee.Role = roles[i];
                body.GetComponent<EmployeeCollisionResolver>().Employee = employee;
            }

            // World markers of a slot: the add button shows on an unlocked empty slot.
            GameObject marker = SceneKit.Prefab("SlotUi", typeof(WorkStationGroupSlotWorldUi));
            WorkStationGroupSlotWorldUi worldUi = binder.WorkStationGroupSlotWorldUiPrefab = marker.GetComponent<WorkStationGroupSlotWorldUi>();
            worldUi.Empty = SceneKit.Text("Empty", marker, "Empty").gameObject;
            worldUi.Full = SceneKit.Text("Full", marker, "Full").gameObject;
            SceneKit.Button("Add", worldUi.Empty, worldUi.HandleAdd);
            binder.WorldUiTransform = SceneKit.Obj("WorldUi", root).transform;
            // Built by hand because SceneKit.Prefab skips RectTransform in its component list, and
            // this list UI needs one.
            GameObject listUi = new GameObject("SlotListUi", typeof(RectTransform));
            listUi.isPrefab = true;
            listUi.AddComponent<WorkStationGroupSlotListUi>();
            binder.WorkStationGroupSlotListUi = SceneKit.Ui("SlotList", root).transform;

            // A prep group kept as a prefab for placing into the empty prep slots.
            binder.WorkStationGroupPrefab = Group(SceneKit.Prefab("PrepGroup"), "PrepStation");
            binder.StorageGroups = new[] { Slot("StorageSlot", root, new Vector3(-2, 0, 0), "StorageStation") };
            // Storage sits at x=-2 and the final slot at x=8, either side of the prep column at
            // x=0.
            binder.FinalGroups = new[] { Slot("FinalSlot", root, new Vector3(8, 0, 0), "FinalStation") };
            binder.WorkStationGroups = new WorkStationGroupSlot[3];
            for (int i = 0; i < 3; i++)
            {
                // Prep slots lie at z 0, 4 and 8. Only slot 0 gets a PrepStation group; slots 1
                // and 2 start empty. All of them share the one list UI prefab.
                WorkStationGroupSlot slot = binder.WorkStationGroups[i] = Slot("PrepSlot" + i, root, new Vector3(0, 0, 4 * i), i == 0 ? "PrepStation" : null);
                slot.WorkStationGroupSlotListUiPrefab = listUi.GetComponent<WorkStationGroupSlotListUi>();
            }

            GameObject canvas = SceneKit.Ui("Canvas", root);
            SceneKit.Button("AddCook", canvas, game.AddCook);
            SceneKit.Button("AddTrainee", canvas, game.AddTrainee);
            SceneKit.Button("CreateSimpleJob", canvas, game.CreateSimpleJob);
            SceneKit.Button("CreateComplexJob", canvas, game.CreateComplexJob);
            SceneKit.Button("LogNow", canvas, game.LogNow);

            DummyUi dummy = SceneKit.Ui("DummyUi", canvas).AddComponent<DummyUi>();
            Starter starter = ScriptableObject.CreateInstance<Starter>();
            // Soup and Salad share one Starter instance. Steak is a MainDish and Pudding a
            // Dessert.
            dummy.Recipes = new[] { Recipe("Soup", starter), Recipe("Salad", starter),
                Recipe("Steak", ScriptableObject.CreateInstance<MainDish>()), Recipe("Pudding", ScriptableObject.CreateInstance<Dessert>()) };
            dummy.RecipeTexts = new Text[dummy.Recipes.Length];
            for (int i = 0; i < dummy.Recipes.Length; i++)
            {
                dummy.RecipeTexts[i] = SceneKit.Text("Recipe" + i, dummy.gameObject);
                // Each lambda gets its own copy. Capturing the loop variable i itself would make
                // every button see its final value of 4.
                int id = i;
                SceneKit.Button("AddRecipe" + i, dummy.gameObject, () => dummy.AddRecipe(id));
            }
            dummy.WSUis = new WSDummyEntry[2];
            for (int i = 0; i < 2; i++)
            {
                WSDummyEntry entry = dummy.WSUis[i] = SceneKit.Ui("WS" + i, dummy.gameObject).AddComponent<WSDummyEntry>();
                entry.Slot = binder.WorkStationGroups[i];
                // Each prep entry shows two recipe lines and is tied to prep slot 0 or 1.
                entry.RecipeTexts = new[] { SceneKit.Text("WS" + i + "Recipe0", entry.gameObject), SceneKit.Text("WS" + i + "Recipe1", entry.gameObject) };
                int ws = i;
                SceneKit.Button("SelectWS" + i, dummy.gameObject, () => dummy.SelectWS(ws));
                // Always removes the entry's first recipe, at index 0.
                SceneKit.Button("RemoveRecipe" + i, entry.gameObject, () => entry.RemoveRecipe(0));
            }
            return root;
        }

        /// <summary>A slot at the position, holding a group with the named station, or empty when station is null.</summary>
        static WorkStationGroupSlot Slot(string name, GameObject root, Vector3 position, string station)
        {
            GameObject slot = SceneKit.Obj(name, root, position, typeof(WorkStationGroupSlot));
            if (station != null)
            {
                // The group object is a child of the slot, named after it plus "Group".
                slot.GetComponent<WorkStationGroupSlot>().WorkStationGroup = Group(SceneKit.Obj(name + "Group", slot), station);
            }
            return slot.GetComponent<WorkStationGroupSlot>();
        }

        /// <summary>A group of one station: its items sit on it and its staff stand one unit in front.</summary>
        static WorkStationGroup Group(GameObject group, string station)
        {
            // One station object carries the slot, station, puppet and inventory components that
            // are wired together below.
            GameObject go = SceneKit.Obj(station, group, typeof(WorkStationSlot), typeof(WorkStation), typeof(WorkStationPuppet), typeof(ItemInventory));
            WorkStation ws = go.GetComponent<WorkStation>();
            go.GetComponent<WorkStationSlot>().WorkStation = ws;
            ws.Puppet = go.GetComponent<WorkStationPuppet>();
            ws.Inventory = go.GetComponent<ItemInventory>();
            ws.EmployeeTarget = SceneKit.Obj(station + "Target", go).transform;
            // A local z of -1 puts the staff target one unit in front of the station.
            ws.EmployeeTarget.localPosition = new Vector3(0, 0, -1);
            WorkStationGroup result = group.AddComponent<WorkStationGroup>();
            // The group holds this single station slot.
            result.WorkStationSlots = new[] { go.GetComponent<WorkStationSlot>() };
            return result;
        }

        static Recipe Recipe(string name, Category category)
        {
            Recipe recipe = ScriptableObject.CreateInstance<Recipe>();
            recipe.name = name;
            recipe.Category = category;
            return recipe;
        }
    }
}
