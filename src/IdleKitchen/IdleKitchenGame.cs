/*
 * Game controller that copies job settings from the inspector into the static JobController and
 * starts up to employeeCount employees from Binder's pool. Each frame it updates only the
 * employees started so far. AddCook and AddTrainee start the next pooled employee with a role
 * until the pool runs out. The other public methods pass through to JobController to create jobs,
 * log them or draw its debug GUI.
 */
using UnityEngine;

namespace IdleKitchen
{
	public class IdleKitchenGame : WELTENEX.GameController
	{
		public static IdleKitchenGame Instance;

		public int employeeCount = 3;
		private int currenEmployeeCount = 0;
		public int workStationCount = 4;
		public int minJobCount = 1;
		public int maxJobCount = 1;

		public override void Initialize()
		{
			base.Initialize();
			// Instance is set after base.Initialize, so it is still unset while the base method
			// runs.
			Instance = this;
			JobController.MinJobCount = minJobCount;
			JobController.MaxJobCount = maxJobCount;
			JobController.WorkStationCount = workStationCount; 
			// The count is clamped to the pool size; for example, employeeCount 3 with 2 pooled
			// employees starts 2.
			int end = Mathf.Min(Binder.Instance.Employees.Length, employeeCount);
			for (int a = 0; a < end; a++)
			{
				Binder.Instance.Employees[a].Init();
			}
			// This index splits active pool entries from inactive ones; AddCook and AddTrainee
			// take the entry at this index next.
			currenEmployeeCount = end;
			Binder.Init();
		}
		public override void StartGame()
		{
			base.StartGame();
		}
		public override void UpdateController(float dTime)
		{
			base.UpdateController(dTime);
			// Clamping again keeps the loop inside the pool even if the counter were larger than
			// the array.
			int end = Mathf.Min(Binder.Instance.Employees.Length, currenEmployeeCount);
			for (int a = 0; a < end; a++)
			{
				Binder.Instance.Employees[a].UpdateEmployee(dTime);
			}
		}
		public void AddCook()
		{
			if (currenEmployeeCount >= Binder.Instance.Employees.Length)
			{
				return;
			}
			// The role is assigned before Init is called on the same entry.
			Binder.Instance.Employees[currenEmployeeCount].Role = Binder.Instance.ChefRole;
			Binder.Instance.Employees[currenEmployeeCount].Init();
			currenEmployeeCount++;
		}
		public void AddTrainee()
		{
			if (currenEmployeeCount >= Binder.Instance.Employees.Length)
			{
				return;
			}
			Binder.Instance.Employees[currenEmployeeCount].Role = Binder.Instance.TraineeRole;
			Binder.Instance.Employees[currenEmployeeCount].Init();
			currenEmployeeCount++;
		}
		public void CreateSimpleJob()
		{
			JobController.CreateJob();
		}
		public void CreateComplexJob()
		{
			JobController.CreateComplexJob();
		}
		public void LogNow()
		{
			Debug.Log("JobController.Jobs: " + JobController.Jobs.Count);
			foreach (var item in JobController.Jobs)
			{
				Debug.Log("Job.freeAndReady: " + item.IsFreeAndReady + " job.Role: " + item.Role);
			}
		}
		void OnGUI()
		{
			JobController.OnGUI();
		}
	}
}
