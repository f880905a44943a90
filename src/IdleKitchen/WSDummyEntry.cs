/*
 * Debug entry for one work-station group slot. It adds a recipe to the slot's group only when the
 * categories match, removes recipes by index and copies the group's recipe names into text fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IdleKitchen
{
	public class WSDummyEntry : MonoBehaviour
	{
		public Text CategoryText;
		public Text[] RecipeTexts;
		public WorkStationGroupSlot Slot;

		public void RemoveRecipe(int id)
		{
			Slot.WorkStationGroup.Recipes.RemoveAt(id);
			UpdateView();
		}
		public void AddRecipe(Recipe recipe)
		{
			// A slot with no recipes has a null Category, so any recipe is accepted; after that
			// only recipes of the first recipe's category get through.
			if (Slot.Category != null && Slot.Category != recipe.Category)
			{
				return;
			}
			Slot.WorkStationGroup.AddRecipe(recipe);
			UpdateView();
		}
		void UpdateView()
		{
			if (Slot.WorkStationGroup == null)
			{
				return;
			}
			List<Recipe> recipes = Slot.WorkStationGroup.Recipes;
			for (int a = 0; a < RecipeTexts.Length; a++)
			{
				if (a >= recipes.Count)
				{
					RecipeTexts[a].text = string.Empty;
				}
				else
				{
					RecipeTexts[a].text = recipes[a].name;
				}
			}
		}
	}
}
