/*
 * A set of station slots plus the recipes the group offers. GetWorkStation returns the station of
 * a uniformly random slot, and Init initialises every slot.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IdleKitchen
{
    public class WorkStationGroup : MonoBehaviour
    {
        public WorkStationSlot[] WorkStationSlots;
        public List<Recipe> Recipes;

        public WorkStation GetWorkStation()
        {
            return WorkStationSlots[Random.Range(0, WorkStationSlots.Length)].WorkStation;
        }

        public void Init()
        {
            for(int i = 0; i < WorkStationSlots.Length; i++)
            {
                WorkStationSlots[i].Init();
            }
        }

        public void AddRecipe(Recipe recipe)
        {
            // Duplicates are ignored; Recipes must already be assigned.
            if(!Recipes.Contains(recipe))
            {
                Recipes.Add(recipe);
            }
        }
    }
}
