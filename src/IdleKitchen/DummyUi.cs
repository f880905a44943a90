/*
 * Debug panel that shows recipe names in text fields and sends a chosen recipe to the work-station
 * entry picked last with SelectWS, which starts at index 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IdleKitchen
{
	public class DummyUi : MonoBehaviour
	{
		public WSDummyEntry[] WSUis;
		public Text[] RecipeTexts;

		public Recipe[] Recipes;
		private int selectedWS;

		void Start()
		{
			for (int a = 0; a < RecipeTexts.Length; a++)
			{
				// Text fields beyond the number of recipes are blanked.
				if (a >= Recipes.Length)
				{
					RecipeTexts[a].text = string.Empty;
				}
				else
				{
					RecipeTexts[a].text = Recipes[a].name;
				}
			}
		}

		public void SelectWS(int ws)
		{
			selectedWS = ws;
		}

		public void AddRecipe(int id)
		{
			WSUis[selectedWS].AddRecipe(Recipes[id]);
		}
	}
}
